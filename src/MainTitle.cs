/*
 * Shows a title either as plain text or as a button, with the same text in both. Awake caches each
 * object's child Text and the Button, then starts in plain mode. SetText writes both labels so
 * switching keeps the text, and AddListener replaces any earlier click handler rather than adding
 * to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MainTitle : MonoBehaviour {

    public GameObject NormalObj;

    public GameObject ButtonObj;

    private Button myButton;

    private Text NormalText;

    private Text ButtonText;
	// Use this for initialization
	void Awake ()
    {
        NormalText = NormalObj.transform.FindChild("Text").GetComponent<Text>();
        ButtonText = ButtonObj.transform.FindChild("Text").GetComponent<Text>();
        myButton = ButtonObj.transform.GetComponent<Button>();
        ActiveNormal();
    }

    public void SetText(string _text)
    {
         NormalText.text = _text;
         ButtonText.text = _text;
    }

    public void ActiveNormal()
    {
        NormalObj.SetActive(true);

        ButtonObj.SetActive(false);
    }
    public void ActiveButton()
    {
        NormalObj.SetActive(false);

        ButtonObj.SetActive(true);
    }

    public void AddListener(UnityAction act)
    {
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(act);
    }
}
