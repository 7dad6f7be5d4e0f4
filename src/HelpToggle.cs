/*
 * Binds a UI Toggle to GameManager.ShowHelp. Start sets the toggle from the stored flag, and after
 * that every change is logged and written straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpToggle : MonoBehaviour {
    private Toggle helpToggle;

    private void Awake()
    {
        helpToggle = GetComponent<Toggle>();
    }

    // Use this for initialization
    private void Start()
    {
        if (GameManager.ShowHelp)
        {
            helpToggle.isOn = true;
        }
        else
        {
            helpToggle.isOn = false;
        }

        // The listener is added after isOn is set, so the initial sync neither writes ShowHelp
        // back nor logs.
        helpToggle.onValueChanged.AddListener(helpToggleClicked);
    }

    private void helpToggleClicked(bool helpToggleValue)
    {
        Debug.Log("Show help? " + helpToggleValue);
        GameManager.ShowHelp = helpToggleValue;
    }
}
