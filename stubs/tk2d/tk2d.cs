// Stand-in for the 2D Toolkit plug-in: sprites (sprite id and colour, no art), text meshes, buttons
// that a host press fires (only when enabled and active), the scrollbar's value and the scrollable
// area's content length.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public int spriteId;
    public void SetSprite(int id) { spriteId = id; }
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonPressedEvent;
    public string messageName = "";

    /// <summary>The host presses the button: it fires only when enabled and active.</summary>
    public bool press()
    {
        if (!enabled || !gameObject.activeInHierarchy) return false;
        ButtonPressedEvent?.Invoke(this);
        return true;
    }
    protected override void onClone() { ButtonPressedEvent = null; }
}

public class tk2dUIScrollbar : MonoBehaviour
{
    public float Value;
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public float ContentLength;
}
