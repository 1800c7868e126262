// Stand-in for 2D Toolkit (tk2d): the UI items the host taps, the text input it types into, and the scrollable area.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName = "";

    /// <summary>
    /// A tap: sends the method name to the target with this item as the argument; nothing while the item's
    /// object is inactive or its collider is disabled.
    /// </summary>
    public void SimulateClick()
    {
        if (!gameObject.activeInHierarchy) return;
        Collider box = GetComponent<Collider>();
        Collider2D box2D = GetComponent<Collider2D>();
        if ((box != null && !box.enabled) || (box2D != null && !box2D.enabled)) return;
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
    }
}

public class tk2dUITextInput : MonoBehaviour
{
    /// <summary>A tk2dTextMesh or a UnityEngine.TextMesh that shows what is typed.</summary>
    public Component inputLabel;
    [SerializeField] string text = "";

    public string Text
    {
        get { return text; }
        set
        {
            text = value ?? "";
            if (inputLabel is tk2dTextMesh mesh) { mesh.text = text; mesh.Commit(); }
            else if (inputLabel is TextMesh plain) plain.text = text;
        }
    }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    /// <summary>The scroll position, 0 at the top to 1 at the bottom.</summary>
    public float Value;
}
