/*
 * Opens a mailto URL built from email, subject and body, with subject and body URL-escaped first.
 */
using UnityEngine;

public class SendMail : MonoBehaviour {
	public string email   = "support@mail.example"; // 送信先アドレスの初期値
	public string subject = "件名を入力してください";   // 件名の初期値
	public string body    = "内容を入力してください";   // 内容の初期値

	// メール送信処理
	public void sendMail() {
		// 件名と内容は日本語も使えるためURLエンコードを行う
		string escapedBody    = WWW.EscapeURL(body);
		string escapedSubject = WWW.EscapeURL(subject);

		// mailtoのURLを作成して起動する。
		Application.OpenURL("mailto:" + email + "?subject=" + escapedSubject + "&body=" + escapedBody);
	}
}
