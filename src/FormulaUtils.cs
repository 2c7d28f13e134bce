/*
 * Evaluates infix arithmetic formulas written as text, with single-letter variables, the constant
 * P and four kinds of brackets. GetTokensFromExpression first splits the text into tokens.
 * EvaluateExpressionRecursive then evaluates them with one stack of operands and one of operators.
 * Each bracketed span is handed to GetSubExpression, which rebuilds it as a string that a
 * recursive call evaluates. The optional dictionary of variable values is passed down through
 * every level of recursion. GetVariablesFromTokens lets callers find which letters a formula uses.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// An operator's index in _operators selects its lambda in _operations, so the two arrays must
/// stay in step; Rank gives its precedence. R and S both take a root, with the left
/// operand as the degree: "3R8" gives Math.Pow(8, 1/3) = 2.
/// </summary>
public class FormulaUtils
{
    //-------------------------------------------------------------------------//
    // DATA
    //-------------------------------------------------------------------------//

    // Operators ("-" and "+" share the lowest rank, "/" and "*" the next, then "^", "R", "S")
    private string[] _operators = { "-", "+", "/", "*", "^", "R", "S"};
    private int Rank(string op) { int i = Array.IndexOf(_operators, op); return i < 4 ? i / 2 : i - 2; }
    // Operations
    private Func<double, double, double>[] _operations = {
        (a1, a2) => a1 - a2,
        (a1, a2) => a1 + a2,
        (a1, a2) => a1 / a2,
        (a1, a2) => a1 * a2,
        (a1, a2) => Math.Pow(a1, a2),
        (a1, a2) => Math.Pow(a2, 1 / a1),
        (a1, a2) => Math.Pow(a2, 1 / a1),
    };
    // Operands
    private const string _variables = "abcdefghijklmnopqrstuvwxyz";


    //-------------------------------------------------------------------------//
    // MEHTODS
    //-------------------------------------------------------------------------//

    public double Calculate(FormulaClass formula ,Dictionary<string, double> variableValues = null) {
        // Evaluates the formula's expression text; letters missing from variableValues, or every
        // letter when it is null, count as 0.
        return EvaluateExpressionRecursive(formula.expression, variableValues);
    }


    // This method returns a list of items in the expression. The items could be an operator, an operand or the parenthesis
    public List<string> GetTokensFromExpression(string expression, bool acceptSpace = false) {
        // Any character in this string becomes a token of its own, while runs of other characters,
        // such as digits and a decimal point, are collected into one token. For "12*(a+3)" the
        // result is 12, *, (, a, +, 3, ). With acceptSpace true, spaces are kept and end up inside
        // the number tokens next to them.
        string operators = "()[]{}<>^*/+-RSabcdefghijklmnopqrstuvwxyz=P_|";
        List<string> tokens = new List<string>();
        StringBuilder sb = new StringBuilder();
        string exp = expression;
        if (!acceptSpace)
            exp = expression.Replace(" ", string.Empty);  // I assume the expression will have no blank spaces

        foreach (char c in exp) {
            if (operators.IndexOf(c) >= 0) {  // if any of the identified operators
                if (sb.Length > 0) {  // Checks if there is something ahead of the operator (a number) and saves that
                    tokens.Add(sb.ToString());
                    sb.Length = 0;    // Re-starts the StringBuild to parse further numbers
                }
                tokens.Add(c.ToString());  // Adds the operator
            }
            else {  // if operand, then appends one character at a time
                sb.Append(c);
            }
        }

        // Last check if there is still anything in the string builder. It should happen when there is an operand before the end of the expression
        if (sb.Length > 0)
            tokens.Add(sb.ToString());

        return tokens;
    }

    public List<string> GetVariablesFromTokens(List<string> tokens) {
        List<string> tokenVars = new List<string>();

        // Returns each single-letter token in order of appearance, so a letter used twice is
        // listed twice.
        foreach (string token in tokens)
            if (_variables.Contains(token))
                tokenVars.Add(token);

        return tokenVars;
    }



    //-------------------------------------------------------------------------//
    // PRIVATE METHODS
    //-------------------------------------------------------------------------//

    // Recursive method that returns the result value from an expression
    private double EvaluateExpressionRecursive(string expression, Dictionary<string, double> variableValues) {
        // An incoming operator first applies every stacked operator whose rank is higher, or the
        // same for "-", "+", "/" and "*" (these apply left to right, "^", "R" and "S" right to
        // left), then waits on the stack; whatever remains is
        // applied at the end, top first. For "2+3*4", * is pushed above + because it ranks higher,
        // and the flush gives 3*4 = 12 and then 2+12 = 14.
        List<string> tokens = GetTokensFromExpression(expression);
        var operandStack = new Stack<double>();
        var operatorStack = new Stack<string>();

        int i = 0;
        while (i < tokens.Count) {
            string token = tokens[i];

            // If the token is an open paranthsis then finds the sub expression and recursively calls the evaluation for it
            if (token == "(" || token == "[" || token == "{" || token == "<") {
                // GetSubExpression leaves i just past the matching closer, which is why this
                // branch continues without the usual increment.
                string subExpr = this.GetSubExpression(tokens, ref i);
                operandStack.Push(EvaluateExpressionRecursive(subExpr, variableValues));
                continue;
            }

            // If the token is a closed paranthsis then it should not appear here. Should appear in the recursion only.
            if (token == ")" || token == "]" || token == "}" || token == ">") {
                Debug.LogError("ERROR: Mis-matched parenthesis in expression (while evaluating) in position " + i + ".");
            }
            // If the token is variable
            else if (_variables.Contains(token)) {
                // An unknown variable evaluates to 0 instead of raising an error.
                if (variableValues == null || !variableValues.ContainsKey(token))
                    operandStack.Push(0);
                else   
                    operandStack.Push(variableValues[token]);
            }
            // If the token is an operator
            else if (Array.IndexOf(_operators, token) >= 0) {
                while (operatorStack.Count > 0 && (Rank(token) < Rank(operatorStack.Peek()) || Rank(token) == Rank(operatorStack.Peek()) && Rank(token) < 2)) {
                    string op = operatorStack.Pop();
                    // The right operand comes off first because it was pushed last.
                    double arg2 = operandStack.Pop();
                    double arg1 = operandStack.Pop();
                    operandStack.Push(_operations[Array.IndexOf(_operators, op)](arg1, arg2));
                }
                operatorStack.Push(token);
            } 
            // Any other possibility is an operand (a number)
            else {
                // The tokenizer splits P out as its own token, and it stands for pi. Any other
                // token goes to Double.Parse, which throws FormatException if it is not a number.
                if (token.Equals("P"))  // PI number
                    operandStack.Push(Math.PI);
                else 
                    operandStack.Push(Double.Parse(token, System.Globalization.CultureInfo.InvariantCulture));
            }
            i++;
        }

        // Flushes the operator stack and performs the final calculations.
        while (operatorStack.Count > 0) {
            string op = operatorStack.Pop();
            double arg2 = operandStack.Pop();
            double arg1 = operandStack.Pop();
            operandStack.Push(_operations[System.Array.IndexOf(_operators, op)](arg1, arg2));
        }
        // With no tokens the stack is empty here, and Stack.Pop throws InvalidOperationException.
        return operandStack.Pop();
    }


    // This method extacts a sub expression (within paranthesis)
    private string GetSubExpression(List<string> tokens, ref int index) {
        // Starts with index on an opening bracket and walks forward keeping a depth count; any of
        // the four closers closes any opener. Every token inside the outer pair, inner brackets
        // included, is copied into the returned text. On return, index sits just past the matching closer, or at the end of the tokens
        // when none was found.
        StringBuilder subExpr = new StringBuilder();
        index++;   // Un-sets the start parenthesis

        int parenthesisCount = 1;
        while (index < tokens.Count && parenthesisCount > 0) {
            string token = tokens[index];
            if (tokens[index] == "(" || tokens[index] == "[" || tokens[index] == "{" || tokens[index] == "<") {     // First: In case of sub-subexpression                  
                parenthesisCount++;
            }
            else if (tokens[index] == ")" || tokens[index] == "]" || tokens[index] == "}" || tokens[index] == ">") {    // Finds close parenthesis                 
                parenthesisCount--;
            }
            if (parenthesisCount > 0) {              
                subExpr.Append(token);
            }
            index++;
        }

        if (parenthesisCount > 0)
            Debug.LogError("ERROR: Mis-matched parentheses in expression (while getting subexpression) in position " + index + ".");
        return subExpr.ToString();
    }

} // CLASS
