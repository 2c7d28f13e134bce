/*
 * Extends the single-answer drop target to hold several options at once in an eight-slot array,
 * where "none" marks a free slot. Drag items add and remove their keys as they move, and
 * CheckCorrect reports whether every expected option sits in some slot.
 */
using UnityEngine;

public class AsociationContainerList : AsociationContainer
{
    public string[] ListCorrectOption;
    public string[] currentListOptions;

    public AsociationContainerList()
    : base()
    { }

    // Use this for initialization
    void Start()
    {
        clearContainerList();
    }

    /// <summary>
    /// Duplicates are ignored, and the option goes into the first free slot. When all eight slots
    /// are full, a new option is not stored.
    /// </summary>
    public void AddOption(string option)
    {
        bool alreadyAdded = false;
        for (int i = 0; i < currentListOptions.Length; i++)
        {
            if (currentListOptions[i] == option)
            {
                alreadyAdded = true;
                break;
            }
        }

        if (!alreadyAdded)
        {
            for (int i = 0; i < currentListOptions.Length; i++)
            {
                if (currentListOptions[i] == "none")
                {
                    currentListOptions[i] = option;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Clears only the first match; AddOption never stores an option twice, so there is at most
    /// one.
    /// </summary>
    public void RemoveOption(string option)
    {
        if (currentListOptions != null)
        {
            for (int i = 0; i < currentListOptions.Length; i++)
            {
                if (currentListOptions[i] == option)
                {
                    currentListOptions[i] = "none";
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Linear membership test on the given array, independent of the container's own state.
    /// </summary>
    public bool GetOption(string[] ListOptions, string option)
    {
        for (int i = 0; i < ListOptions.Length; i++)
        {
            if (ListOptions[i] == option)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Order and extra options do not matter. For example, expected {a, b} with slots {b, x, a,
    /// none, ...} returns true. A null expected list returns false and an empty one returns true.
    /// </summary>
    public bool CheckCorrect()
    {
        if (ListCorrectOption != null)
        {
            for (int i = 0; i < ListCorrectOption.Length; i++)
            {
                bool find = false;
                for (int j = 0; j < currentListOptions.Length; j++)
                {
                    if (currentListOptions[j] == ListCorrectOption[i])
                    {
                        find = true;
                        break;
                    }
                }
                if (!find)
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called from Start so the slots exist before any drop; a new array replaces the old one
    /// rather than clearing it.
    /// </summary>
    public void clearContainerList()
    {
        currentListOptions = new string[8];
        for (int i = 0; i < currentListOptions.Length; i++)
        {
            currentListOptions[i] = "none";
        }
    }
}
