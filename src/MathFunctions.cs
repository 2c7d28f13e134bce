/*
 * Number and animation helpers: greatest common divisor and least common multiple by trial
 * division, an in-place Fisher–Yates shuffle, time-based easing curves and a two-segment linear
 * mapping.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MathFunctions {

    public MathFunctions() { }

    
    
public static int gcd(int x, int y){
    int i;
 
    // Tries divisors from the smaller argument downward and returns the first that divides both,
    // so gcd(12, 18) checks 12 through 7 and returns 6. If the smaller value is below 1, the loop
    // never runs and 0 is returned.
    int k = x>y ? y : x;
       
    for (i=k; i>=1; i--)
       if ((x % i==0) && (y % i==0))
          return i;
    return(0);
 }
 
 public static int lcm(int x, int y){
try
{
    // For example lcm(4, 6) = 24 / 2 = 12. When gcd returns 0, the integer division throws
    // DivideByZeroException, which is caught and gives 0. The product is int arithmetic, so in an
    // unchecked context a product beyond int range wraps rather than throwing.
    return Mathf.Abs(x*y) / MathFunctions.gcd(x,y);
}
catch (Exception)
{
    return Mathf.Abs(0);
}


 }

    /// <summary>
    /// This function implements the generic knuth_shuffle algorithm to shuffle a list.
    /// This algorithm is O(n)
    /// </summary>
    /// <param name="list">List.</param>
    public static void shuffle(IList list){

        int n = list.Count;

        // Each step swaps the last unfixed position n with a random index in [0, n], permuting the
        // list in place.
        while(n>1){
            --n;
            int k = UnityEngine.Random.Range(0,n+1);
            object value = list[k];
            list[k]=list[n];
            list[n]=value;
        }
    }
    

    /// <summary>
    /// Description: This function allows create different animations. 
    /// </summary>
    /// <returns>The animation.</returns>
    /// <param name="duration">Duration.</param>
    /// <param name="init_time">Init_time.</param>
    /// <param name="type">Type.</param>
    /// <param name="param">Parameter for the exponential curve and to control the ease in out.</param>
    public static float curveAnimation(float duration, float init_time, string type="linear", float param=1f){
        // x is the elapsed fraction of duration since init_time. Both curves give 0 at x = 0 and 1
        // at x = 1, and easeInOut gives 0.5 at x = 0.5. Only the top is clamped, so before
        // init_time the result can be negative, and an unknown type gives 0. Example: with
        // duration 2 started 1 second ago, x = 0.5 and linear returns 0.5.
        float x = (Time.time-init_time)/duration;
        float y = 0f;
        
        if(type == "linear"){   
            y = x;
        }else if(type == "exp"){
            y = (float) ( (System.Math.Exp( param*x ) -1d ) / (System.Math.Exp(param) - 1d ) );
        }else if(type == "easeInOut"){
            
            y = (float) ( 0.5f * (  1 + (System.Math.Atan( (x*param) - (param/2d ) ) )/(System.Math.Atan( param/2d)) ) ) ;
        }

        if(y >= 1f){
            y =1f;
        }
        
        return y;
    }
    
   
    
    /// <summary>
    /// Description: This function is a piecewise function with continuity and with a linear 
    /// component. It returns a Y value based on its x value as its input.
    /// </summary>
    /// <returns>The function.</returns>
    /// <param name="x">The value for X.</param>
    /// <param name="threshold_x">Threshold_x.</param>
    /// <param name="threshold_y">Threshold_y.</param>
    /// <param name="min_x">Minimum value for X.</param>
    /// <param name="max_x">Max value for X.</param>
    /// <param name="min_y">Minimum value for Y.</param>
    /// <param name="max_y">Max value for Y.</param>
    public static float PiecewiseFunction(float x, float threshold_x, float threshold_y, float min_x, float max_x, float min_y, float max_y) {

        // Maps x along two straight segments, from (min_x, min_y) to (threshold_x, threshold_y)
        // and on to (max_x, max_y), holding min_y below and max_y above. With 0 to 10 on x, 0 to
        // 20 on y and threshold (5, 10), x = 2.5 gives 5 and x = 7.5 gives 15.
        if (x < min_x)
            return min_y;
        else if (x < threshold_x)
            return min_y + ((threshold_y - min_y) / (threshold_x - min_x) * (x - min_x));
        else if (x >= threshold_x && x < max_x)
            return threshold_y + ((max_y - threshold_y) / (max_x - threshold_x) * (x - threshold_x));
        else
            return max_y;
    }
    
}
