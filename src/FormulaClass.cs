/*
 * Data holder for an expression string and a list of variable indices. The parameterless
 * constructor starts with an empty expression and leaves varIndex null.
 */
using System.Collections.Generic;

using UnityEngine;
using System.Xml.Serialization;

public class FormulaClass 
{
    public string expression;
    public List<int> varIndex;

    public FormulaClass()
    {
        this.expression = string.Empty;
    }

    public FormulaClass(string exp)
    {
        this.expression = exp;
    }
}
