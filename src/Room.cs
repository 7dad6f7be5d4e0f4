/*
 * Enable fills each catch-phrase Text with a random line from the sign script; integer
 * Random.Range excludes its maximum, which keeps the index within the array.
 */
using UnityEngine;
using UnityEngine.UI;


public class Room : MonoBehaviour {

    [SerializeField]
    private Text[] catchPhrases;

    [SerializeField]
    private TextAsset signScript;

    string[] phraseOptions;

    

    public void Enable()
    {
        phraseOptions = Utils.GetScript(signScript);
        foreach (Text t in catchPhrases)
        {
            t.text = phraseOptions[Random.Range(0, phraseOptions.Length)];
        }
    }
}
