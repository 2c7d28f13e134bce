/*
 * Reflows an NGUI label for right-to-left text one frame after the object is enabled, but only
 * when the saved alignment is Right. It right-aligns a left-aligned label and estimates how many
 * characters fit on a line. It then breaks the text at spaces into chunks and writes the chunks
 * back in reverse order. A "[b][/b]" prefix marks text that has already been reflowed so that
 * later passes leave it alone. ForceFix reruns this on an active object.
 */
using System.Collections;
using UnityEngine;

public class ArabianThingie : MonoBehaviour
{
    UILabel label;

    void Awake()
    {
        label = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Right)
        {
            StartCoroutine(FixAtEndOfFrame());
        }
    }

    IEnumerator FixAtEndOfFrame()
    {
        // Waits until the end of the frame so the label's text and width have been set by then.
        yield return new WaitForEndOfFrame();
        string text = label.text;
        float fontSize = label.fontSize/1.333f;
        float width = label.width;
        if (label.alignment == NGUIText.Alignment.Left)
        {
            label.alignment = NGUIText.Alignment.Right;
        }
        // Example: fontSize 40 becomes 30 after the division above, and a width of 300 gives
        // 300*2.3/30 = 23 characters per line.
        int maxSpan = Mathf.RoundToInt(width * 2.3f / fontSize);
        text = Fix(text, maxSpan);
        label.text = text;
    }

    string Fix(string text, int maxSpan = 0)
    {
        // A span of 0 occurs when the rounding above gives 0. The empty string returned here then
        // replaces the label text.
        if (maxSpan == 0)
        {
            Debug.LogError("ArabianThingie: Called fix with an inappropiate maxSpan, in " + gameObject.name);
            return string.Empty;
        }

        string repurposedText = text;
        string result = string.Empty;
        bool alreadyFixed = false;

        if (text.Length >= 7)
        {
            // Checks for the "[b][/b]" marker that this method puts at the front of its output.
            alreadyFixed= text[0] == '[' && text[1] == 'b' && text[2] == ']' && text[3] == '[' && text[4] == '/' && text[5] == 'b' && text[6] == ']';
        }

        if (!alreadyFixed)
        {
            result = "[b][/b]";

            int left = text.Length;

            // Works back from the end of the text. Each pass steps back maxSpan characters and
            // then forward to the first space before the previous cut. Inserts only shift text
            // after the cut point, so the earlier indices still match the original text. Example:
            // length 50, span 23, gives 27 then a space at 30; next 7 then a space at 10; then it
            // stops.
            while (left > maxSpan)
            {
                int recordedIndex = left;

                left -= maxSpan;

                while (left < recordedIndex && text[left] != ' ')
                {
                    left++;
                    continue;
                }

                if (left >= recordedIndex)
                {
                    Debug.LogWarning("ArabianThingie: Couldn't fomd a space in the given span, in " +gameObject.name);
                    // With no space in the span, the text is cut exactly maxSpan characters before
                    // the previous cut.
                    left = recordedIndex - maxSpan;
                }

                repurposedText = repurposedText.Insert(left, "|\n");
            }

            // The leading newline gives every segment a leading "\n". Reversed, "\nA|\nB|\nC"
            // becomes "C\nB\nA", with the last chunk on top.
            repurposedText = repurposedText.Insert(0, "\n");

            string[] segments = repurposedText.Split('|');

            for (int i = segments.Length - 1; i >= 0; i--)
            {
                string segment = segments[i];

                if (i == segments.Length - 1)
                {
                    // The segment emitted first loses its newlines so that the output does not
                    // start with a blank line.
                    segment = segment.Replace("\n", string.Empty);
                }
                result += segment;
            }
        }
        else
        {
            result = repurposedText;
        }

        return result;
    }

    public void ForceFix()
    {
        if (AppPlayerPrefs.textAlignment == TextAlignment.Right && gameObject.activeSelf)
        {
            StartCoroutine(FixAtEndOfFrame());
        }
    }
}
