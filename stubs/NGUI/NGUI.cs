// Stand-in for the NGUI plug-in: UILabel's text and colour, and a TypewriterEffect that reveals the
// label on its object over frames, charsPerSecond characters a second.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public int mCurrentOffset;
    float m_time;

    int length { get { UILabel l = GetComponent<UILabel>(); return l == null ? 0 : l.text.Length; } }
    public bool isFinish() { return mCurrentOffset >= length; }

    void Update()
    {
        if (isFinish()) return;
        m_time += Time.deltaTime * charsPerSecond;
        while (m_time >= 1 && mCurrentOffset < length) { m_time -= 1; mCurrentOffset++; }
    }
}
