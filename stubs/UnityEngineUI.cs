// Stand-in for Unity's UI (UnityEngine.UI): only the members that the game's scripts and the
// host call.
using System;

namespace UnityEngine.UI;

/// <summary>
/// Each setter writes a log line that the tests read back; Unity's UI setters log nothing.
/// </summary>
public class Selectable : Behaviour {
    private bool on = true;
    public bool interactable {
        get => on;
        set {
            on = value;
            Engine.Log($"{gameObject.name} {(value ? "unlocked" : "locked")}");
        }
    }
}

public class Button : Selectable {
    public Action onClick;
}

public class Dropdown : Selectable {
    public Action<int> onValueChanged;
    public int value {
        set {
            Engine.Log($"{gameObject.name} set to {value}");
            onValueChanged(value);
        }
    }
}

public class Slider : Behaviour {
    public float value {
        set => Engine.Log($"{gameObject.name} at {value:0.##}");
    }
}

public class Text : Behaviour {
    public string text {
        set => Engine.Log($"{gameObject.name}: {value}");
    }
}

public class Image : Behaviour {
    private Color tint = new Color { a = 1 };
    public Color color {
        get => tint;
        set {
            tint = value;
            Engine.Log($"{gameObject.name} alpha {value.a:0.##}");
        }
    }
}
