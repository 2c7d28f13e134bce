/*
 * In Start, sets the label's font size from a size in points, multiplied by 1.3333 and rounded:
 * for example, 12pt becomes 16px.
 */
using UnityEngine;

public class FontSizeConverter : MonoBehaviour
{
    private const float ptToPxConversion = 1.3333f;

    public float sizeInPt;

    UILabel label;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void Start()
    {
        if (label != null)
        {
            label.fontSize = (int)Mathf.Round(sizeInPt * ptToPxConversion);
        }
        else
        {
            Debug.Log("Script FontSizeConverter couldn't find UILabel component, in " + gameObject);
        }
    }
}
