/*
 * Holds one read-only label and integer pair, used as a row of the stats screen.
 */
using UnityEngine;

public class StatDisplay {
    private string _description;
    private int _value;

    public StatDisplay(string description, int value) {
        _description = description;
        _value = value;
    }

    public string Description {
        get { return _description; }
    }
    public int Value {
        get { return _value; }
    }
}
