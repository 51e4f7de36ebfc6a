using UnityEngine;

public class JumpURL : MonoBehaviour {
    
	// Use this for initialization
	void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update()
    {
	
	}

    /// <summary>
    /// Hands the given URL to the platform's default handler.
    /// </summary>
    public void OnClickJumpURL(string url)
    {
        Application.OpenURL(url);
    }  
}
