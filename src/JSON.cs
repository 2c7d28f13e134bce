/*
 * ParseJSON reads JSON text character by character into nested Hashtables and ArrayLists whose
 * leaf values are all strings. It treats the first and last characters as the outer braces. A
 * stack called pile holds the enclosing object or array to return to at each closing bracket.
 * XMLNode looks up values along '>'-separated paths that step through child names and list
 * indexes, and UnescapeXML turns the five standard XML entities back into characters.
 */
using UnityEngine;
using System.Collections;

public class JSON : MonoBehaviour {

    public static System.Collections.Hashtable ParseJSON(string json)
    {
        System.Collections.Hashtable j = new System.Collections.Hashtable();
        System.Collections.ArrayList pile = new System.Collections.ArrayList();
        System.Collections.ArrayList arrayPile = new System.Collections.ArrayList();

        char qt = "\""[0];
        bool inValue = false;
        bool inQuote = false;

        string token = string.Empty;
        string currentKey = string.Empty;
        bool wasInArray = false;
        // The range skips the outer braces. Tracing {"a":"b"}: the quotes collect "a", the colon
        // makes it the key, "b" is collected, and the flush after the loop stores j["a"] = "b".
        for(int i = 1; i < json.Length - 1; i ++)
        {
            char c = json[i];
            if(c == qt)
            {
                // The first quote starts a fresh token and the second marks it as quoted;
                // everything between, including braces, commas and colons, is taken literally by
                // the branch below.
                if(inValue)
                {
                    inValue = false;
                    inQuote = true;
                }
                else
                {
                    inValue = true;
                    token = string.Empty;
                }
            }
            else if(inValue)
            {
                token += c;
            }
            else if(c == "{"[0])
            {
                // Inside an array, a new object is appended to the array and the array is pushed,
                // so the matching '}' returns to it. Otherwise the object is stored under the
                // pending key and its parent is pushed.
                if(wasInArray)
                {
                    j = new System.Collections.Hashtable();
                    arrayPile.Add(j);
                    pile.Add(arrayPile);
                    wasInArray = false;
                }
                else
                {
                    j[currentKey] = new System.Collections.Hashtable();
                    pile.Add(j);
                    j = (System.Collections.Hashtable)j[currentKey];
                    currentKey = string.Empty;
                }
            }
            else if(c == "["[0])
            {
                // A nested array is appended to the current array; at object level a new array is
                // stored under the pending key.
                if(wasInArray)
                {
                    arrayPile.Add(new System.Collections.ArrayList());
                    pile.Add(arrayPile);
                    arrayPile = (System.Collections.ArrayList)arrayPile[arrayPile.Count - 1];
                }
                else
                {
                    arrayPile = new System.Collections.ArrayList();
                    pile.Add(j);
                    j[currentKey] = arrayPile;
                    currentKey = string.Empty;
                }
                wasInArray = true;
            }
            else if(c == "]"[0] || c == "}"[0])
            {
                // Stores the pending token in the current array or object, then pops the parent,
                // whose type decides whether parsing continues in an object or an array.
                if(inQuote || token != string.Empty)
                {
                    if(wasInArray)
                    {
                        arrayPile.Add(token);
                    }
                    else
                    {
                        j[currentKey] = token;
                        currentKey = string.Empty;
                    }
                    inQuote = false;
                    token = string.Empty;
                }
                object o = pile[pile.Count - 1];
                pile.RemoveAt(pile.Count - 1);
                if(o is System.Collections.Hashtable)
                {
                    j = (System.Collections.Hashtable)o;
                    wasInArray = false;
                }
                else
                {
                    arrayPile = (System.Collections.ArrayList)o;
                    wasInArray = true;
                }
            }
            else if(c == ":"[0])
            {
                // The text gathered so far becomes the key for the next value.
                currentKey = token;
                inQuote = false;
                token = string.Empty;
            }
            else if(c == ","[0])
            {
                if(inQuote || token != string.Empty)
                {
                    if(wasInArray)
                    {
                        arrayPile.Add(token);
                    }
                    else
                    {
                        j[currentKey] = token;
                        currentKey = string.Empty;
                    }
                    inQuote = false;
                    token = string.Empty;
                }
            }
            else
            {
                // Unquoted characters, including spaces, are collected too, so "n": 5 stores " 5"
                // with its leading space.
                token += c;
            }
        }
        // The last value is stored here, because the loop never reaches the outer closing brace.
        if(inQuote || token != string.Empty)
        {
            if(wasInArray)
            {
                arrayPile.Add(token);
            }
            else
            {
                j[currentKey] = token;
                currentKey = string.Empty;
            }
            inQuote = false;
        }

        return j;
    }
}

/// <summary>
/// Maps child names to an XMLNode, an XMLNodeList or a string. GetNode throws InvalidCastException
/// when the path ends on a string, while GetValue returns null for anything that is not a string.
/// </summary>
public class XMLNode : System.Collections.Hashtable
{
    public XMLNodeList GetNodeList(string path)
    {
        return (XMLNodeList)GetObject(path);
    }
    
    public XMLNode GetNode(string path)
    {
        return (XMLNode) GetObject (path);
    }
    
    public string GetValue(string path)
    {
        return GetObject (path) as string;
    }
    
    /// <summary>
    /// Paths alternate names and list indexes. For "items&gt;0&gt;name", "items" must be a list,
    /// "0" selects its first node, and "name" is looked up in that node. A name that maps to
    /// anything but a list ends the walk at once, and a path ending on an index returns the node at
    /// that index.
    /// </summary>
    private object GetObject(string path)
    {
        var steps = path.Split(">"[0]);
        XMLNode section = this;
        XMLNodeList section_nodeList = null;
        bool useNodeList = false;
     
        for (int s = 0; s < steps.Length; s ++)
        {
            if(useNodeList)
            {
                // Throws if the step is not an integer or lies outside the list.
                section = (XMLNode)section_nodeList[int.Parse(steps[s])];
                useNodeList = false;
            }
            else
            {
                object result = section[steps[s]];
                if(result is ArrayList)
                {
                    // The cast requires stored lists to be XMLNodeList instances.
                    section_nodeList = (XMLNodeList)result;
                    useNodeList = true;
                }
                else
                {
                    if(s != steps.Length - 1)
                    {
                        string gotPath = string.Empty;
                        for(int g = 0; g <= s; g ++)
                        {
                            // Rebuilds the steps actually used, with a leading '>': for "a>b"
                            // where "a" is a string, the log shows ">a".
                            gotPath = gotPath + ">" + steps[g];
                        }
                        Debug.Log("xml path search truncated. Wanted: " + path + " got: " + gotPath);
                    }
                  
                    return result;
                }
            }
        }
        
        if(useNodeList)
        {
            return section_nodeList;
        }
        else
        {
            return section;
        }
    }
}

public class XMLNodeList : ArrayList
{
}

public static class StringExtensions
{
    public static string UnescapeXML(this string s)
    {
        if(string.IsNullOrEmpty(s)) return s;
        
        string returnString = s;
        returnString = returnString.Replace("&apos;", "'");
        returnString = returnString.Replace("&quot;", "\"");
        returnString = returnString.Replace("&gt;", ">");
        returnString = returnString.Replace("&lt;", "<");
        // &amp; is replaced last so that "&amp;lt;" becomes "&lt;" rather than "<".
        returnString = returnString.Replace("&amp;", "&");
        return returnString;
    }
}
