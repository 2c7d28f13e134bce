/*
 * Provides list helpers: two random permutations of a sequence, one built eagerly and one produced
 * lazily, plus a subset test for string collections. Both shuffles copy the source into an array
 * first, leaving the source itself unchanged.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


public class ListUtils : MonoBehaviour
{
    protected static ListUtils instance;

    public ListUtils()
    {
    }

    public  static ListUtils getInstance()
    {
        if ((object)instance == null)
        {
            instance = new ListUtils();
        }
        return instance;
    }

    public static IEnumerable<T> Shuffle<T>(IEnumerable<T> source)
      {

          T[] elements = source.ToArray();
          List<T> shuffledEnumerableRet = new List<T>();
          // Each pass picks a random slot in the not-yet-picked prefix [0, n], emits it and moves
          // element n into that slot. For A,B,C with k = 0 on the first pass, A is taken and the
          // array becomes C,B,C, leaving C and B to choose from.
          for (int n = elements.Length - 1; n >= 0; --n)
          {
              int k = UnityEngine.Random.Range(0, n + 1);
              shuffledEnumerableRet.Add(elements[k]);

              elements[k] = elements[n];
             
          }
          return shuffledEnumerableRet;

      }

    /// <summary>
    /// Being an iterator, nothing runs until enumeration, and each new enumeration copies the
    /// source again and gives a fresh order.
    /// </summary>
    public static IEnumerable<T> ShuffleYield<T>(IEnumerable<T> source) {
        T[] elements = source.ToArray();

        for (int i = elements.Length - 1; i >= 0; i--)
        {
            // Swap element "i" with a random earlier element it (or itself)
            // ... except we don't really need to swap it fully, as we can
            // return it immediately, and afterwards it's irrelevant.
            int swapIndex = UnityEngine.Random.Range(0, i + 1);            
            yield return elements[swapIndex];            
            elements[swapIndex] = elements[i];            
        }
    }
  

    public bool IsContained(string[] smallOne, List<string> bigOne)
    {
        // Except yields the distinct values of smallOne absent from bigOne, so duplicates do not
        // matter and an empty smallOne returns true.
        List<string> result =smallOne.Except(bigOne).ToList();

        return result.Count == 0;
    }



}
