using UnityEngine;
using System.Collections;

[System.Serializable]
public class php_text : MonoBehaviour {
public object result;

public virtual IEnumerator Start ()
{
    WWW www = new WWW("http://www.game-texts.example/MOVzombieland123/textos.php");
    yield return www;
    	// On a failed request the text is blanked rather than left with its old content.
    	if (www.error == null) {
        //load was successfull. do something with downloaded file.
    	gameObject.guiText.text = www.text; //load in the guiText Component
	} else {
  		gameObject.guiText.text = "";
	}
}
}
