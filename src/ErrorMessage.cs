/*
 * Sets this object's Text to a message, then destroys the whole object after a 2-second wait.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ErrorMessage : MonoBehaviour {

    public void AddMessage(string message) {
	    Text errorText = GetComponent<Text>();
	    errorText.text = message;

        StartCoroutine(DestroyGameObject());
    }

    IEnumerator DestroyGameObject() {
        yield return StartCoroutine(Utils.WaitForRealSeconds(2.0f));

        Destroy(gameObject);
    }
}
