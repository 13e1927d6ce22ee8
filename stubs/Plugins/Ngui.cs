// Small working replacement for the NGUI plugin's widgets, panels, buttons, grid and scrolling, written from its callers here.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;

    // No atlas here, so there is no pixel size to snap to.
    public void MakePixelPerfect()
    {
    }
}

public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { Uncolored }

    // Line height and the fixed advance of every printed character, in pixels.
    public int size = 16;
    public float characterWidth = 8f;

    // Length of an NGUI colour tag ([rrggbb] or [-]) starting at index, or 0.
    public static int ParseSymbol(string text, int index)
    {
        if (text[index] != '[')
        {
            return 0;
        }
        if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']')
        {
            return 3;
        }
        if (index + 7 < text.Length && text[index + 7] == ']')
        {
            for (int i = 1; i < 7; i++)
            {
                if (!Uri.IsHexDigit(text[index + i]))
                {
                    return 0;
                }
            }
            return 8;
        }
        return 0;
    }

    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        int lines = 1, chars = 0, widest = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] == '\n')
            {
                lines++;
                chars = 0;
                continue;
            }
            int tag = encoding ? ParseSymbol(text, i) : 0;
            if (tag > 0)
            {
                i += tag - 1;
                continue;
            }
            widest = Math.Max(widest, ++chars);
        }
        return new Vector2(widest * characterWidth, lines * size);
    }

    // Wraps words to maxWidth pixels (0: no wrapping); returns false when maxLines (>0) cut text off.
    public bool WrapText(string text, float maxWidth, int maxLines, bool encoding, SymbolStyle symbolStyle, out string finalText)
    {
        return Wrap(text, maxWidth, characterWidth, maxLines, encoding, out finalText);
    }

    internal static bool Wrap(string text, float maxWidth, float charWidth, int maxLines, bool encoding, out string finalText)
    {
        StringBuilder sb = new StringBuilder();
        int lines = 1, space = -1;
        float width = 0f, sinceSpace = 0f;
        text = text ?? string.Empty;
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            int tag = encoding ? ParseSymbol(text, i) : 0;
            if (tag > 0)
            {
                sb.Append(text, i, tag);
                i += tag - 1;
                continue;
            }
            bool wraps = c != '\n' && maxWidth > 0f && width + charWidth > maxWidth && width > 0f;
            if (c == '\n' || wraps)
            {
                // A wrap breaks at the last space of the line, else right before this character.
                bool atSpace = wraps && c != ' ' && space >= 0;
                if (maxLines > 0 && lines >= maxLines)
                {
                    finalText = atSpace ? sb.ToString(0, space) : sb.ToString();
                    return false;
                }
                lines++;
                if (atSpace)
                {
                    sb[space] = '\n';
                    width = sinceSpace;
                }
                else
                {
                    sb.Append('\n');
                    width = 0f;
                }
                space = -1;
                if (c == '\n' || c == ' ')
                {
                    continue;
                }
            }
            if (c == ' ')
            {
                space = sb.Length;
                sinceSpace = 0f;
            }
            else
            {
                sinceSpace += charWidth;
            }
            width += charWidth;
            sb.Append(c);
        }
        finalText = sb.ToString();
        return true;
    }
}

public class UILabel : UIWidget
{
    private string m_text = string.Empty;

    public UIFont font;
    public int lineWidth;
    public int maxLineCount;
    public bool supportEncoding = true;
    public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;

    // As in NGUI, null is ignored.
    public string text
    {
        get { return m_text; }
        set
        {
            if (value != null)
            {
                m_text = value;
            }
        }
    }

    // The text as printed: wrapped to lineWidth with the font's measure, cut to maxLineCount lines.
    public string processedText
    {
        get
        {
            if (lineWidth <= 0 && maxLineCount <= 0)
            {
                return m_text;
            }
            string result;
            float charWidth = font != null ? font.characterWidth : 0f;
            UIFont.Wrap(m_text, font != null ? lineWidth : 0, charWidth, maxLineCount, supportEncoding, out result);
            return result;
        }
    }
}

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
    public float alpha = 1f;

    // Offset that moves a box (in the panel's space) inside the clip area, as NGUI's constraint does.
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector2 half = new Vector2(clipRange.z * 0.5f, clipRange.w * 0.5f);
        Vector2 areaMin = new Vector2(clipRange.x - half.x, clipRange.y - half.y);
        Vector2 areaMax = new Vector2(clipRange.x + half.x, clipRange.y + half.y);
        return new Vector3(Constrain(min.x, max.x, areaMin.x, areaMax.x), Constrain(min.y, max.y, areaMin.y, areaMax.y), 0f);
    }

    private static float Constrain(float min, float max, float areaMin, float areaMax)
    {
        float diff = (max - min) - (areaMax - areaMin);
        if (diff > 0f)
        {
            areaMin -= diff;
            areaMax += diff;
        }
        float offset = 0f;
        if (min < areaMin)
        {
            offset += areaMin - min;
        }
        if (max > areaMax)
        {
            offset -= max - areaMax;
        }
        return offset;
    }
}

public class UIButton : MonoBehaviour
{
    private bool m_isEnabled = true;

    // Disabling also turns off the collider, so clicks stop reaching the object.
    public bool isEnabled
    {
        get { return m_isEnabled; }
        set
        {
            m_isEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
            }
        }
    }
}

// A UIButton with the sprite it shows.
public class UIImageButton : UIButton
{
    public UISprite target;
    public string disabledSprite;

    void Awake()
    {
        if (target == null)
        {
            target = GetComponentInChildren<UISprite>();
        }
    }
}

public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public OnStateChange onStateChange;
    public bool startsChecked;

    private bool m_checked;
    private bool m_started;

    // Before Start the value is only stored (it becomes startsChecked); after, a change calls onStateChange.
    public bool isChecked
    {
        get { return m_checked; }
        set { Set(value); }
    }

    void Start()
    {
        m_checked = !startsChecked;
        m_started = true;
        Set(startsChecked);
    }

    // NGUI's click message toggles the box.
    void OnClick()
    {
        if (enabled)
        {
            isChecked = !isChecked;
        }
    }

    private void Set(bool state)
    {
        if (!m_started)
        {
            m_checked = startsChecked = state;
        }
        else if (m_checked != state)
        {
            m_checked = state;
            if (onStateChange != null)
            {
                onStateChange(state);
            }
        }
    }
}

public class UIGrid : MonoBehaviour
{
    public int maxPerLine;
    public float cellWidth;
    public float cellHeight;
    public bool sorted;

    void Start()
    {
        Reposition();
    }

    // Lays the children out in rows of maxPerLine (0: one row), in name order when sorted.
    public void Reposition()
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in transform)
        {
            if (child != null && child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        if (sorted)
        {
            children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        }
        for (int i = 0; i < children.Count; i++)
        {
            int col = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            children[i].localPosition = new Vector3(col * cellWidth, -row * cellHeight, children[i].localPosition.z);
        }
    }
}

public class UIScrollBar : MonoBehaviour
{
    private float m_scroll;

    public float scrollValue
    {
        get { return m_scroll; }
        set { m_scroll = Mathf.Clamp01(value); }
    }
}

// Drags and scrolls on both axes, restricted within the panel; no scroll bars are tied to it here.
public class UIDraggablePanel : MonoBehaviour
{
    // Panel units moved by one unit of the wheel.
    private const float ScrollWheelFactor = 0.25f;

    private UIPanel Panel
    {
        get { return GetComponent<UIPanel>(); }
    }

    // Box of the contents in the panel's own space, worked out afresh on every read.
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
    }

    // Shows the top left corner of the contents.
    public void ResetPosition()
    {
        UIPanel panel = Panel;
        Bounds b = bounds;
        if (panel == null || b.min.x == b.max.x || b.min.y == b.max.y)
        {
            return;
        }
        Vector4 cr = panel.clipRange;
        MoveRelative(new Vector3(cr.x - (b.min.x + cr.z * 0.5f), cr.y - (b.max.y - cr.w * 0.5f), 0f));
    }

    // Moves the contents; the clip area shifts the other way so it stays on screen.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel panel = Panel;
        if (panel != null)
        {
            Vector4 cr = panel.clipRange;
            cr.x -= relative.x;
            cr.y -= relative.y;
            panel.clipRange = cr;
        }
    }

    public void MoveAbsolute(Vector3 absolute)
    {
        MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
    }

    // Moves at once (no spring); returns whether the contents had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        UIPanel panel = Panel;
        if (panel == null)
        {
            return false;
        }
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (constraint.magnitude <= 0.001f)
        {
            return false;
        }
        MoveRelative(constraint);
        return true;
    }

    // A release puts the contents back within the panel.
    public void Press(bool pressed)
    {
        if (!pressed && enabled && gameObject.activeInHierarchy)
        {
            RestrictWithinBounds(false);
        }
    }

    // Follows the current touch's delta, turned into world units through the UI camera.
    public void Drag()
    {
        UICamera.MouseOrTouch touch = UICamera.currentTouch;
        if (!enabled || !gameObject.activeInHierarchy || touch == null)
        {
            return;
        }
        Vector3 offset = touch.delta;
        Camera cam = UICamera.currentCamera;
        if (cam != null)
        {
            offset = cam.ScreenToWorldPoint(touch.pos) - cam.ScreenToWorldPoint(touch.pos - touch.delta);
        }
        offset.z = 0f;
        MoveAbsolute(offset);
    }

    public void Scroll(float delta)
    {
        if (enabled && gameObject.activeInHierarchy)
        {
            MoveRelative(new Vector3(-delta, -delta, 0f) * ScrollWheelFactor);
        }
    }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
    }

    // Set by the framework or tests while they deliver an event, as NGUI sets them while processing input.
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static UICamera current;

    void Awake()
    {
        if (current == null)
        {
            current = this;
            currentCamera = GetComponent<Camera>();
        }
    }

    void OnDestroy()
    {
        if (current == this)
        {
            current = null;
            currentCamera = null;
        }
    }
}

public class UIRoot : MonoBehaviour
{
    // Pixel perfect (no fixed height): one virtual pixel per screen pixel.
    public float pixelSizeAdjustment
    {
        get { return 1f; }
    }
}
