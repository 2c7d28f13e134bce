/*
 * Holds the app's shared palette as static read-only Color32 values, all fully opaque. The gray
 * variants are not numbered by brightness: gray3 (60) is darker than gray4 (115).
 */
using UnityEngine;

//This class contains the used colors of the app

public class Colors
{
    public static readonly Color32 white  = new Color32(255, 255, 255, 255);
    public static readonly Color32 gray = new Color32(180, 180, 180, 255);
    public static readonly Color32 gray2 = new Color32(150, 150, 150, 255);
    public static readonly Color32 gray3 = new Color32(60, 60, 60, 255);
    public static readonly Color32 gray4 = new Color32(115, 115, 115, 255);
    public static readonly Color32 green  = new Color32(190, 220, 0, 255);
    public static readonly Color32 orange = new Color32(255, 150, 0, 255);
    public static readonly Color32 yellow = new Color32(255, 210, 0 , 255);
    public static readonly Color32 pink   = new Color32(220, 50, 130, 255);
    public static readonly Color32 violet = new Color32(130, 50, 220, 255);
    public static readonly Color32 red    = new Color32(190, 0, 0, 255);
    public static readonly Color32 blue = new Color32(90, 150, 255, 255);
    public static readonly Color32 blue2 = new Color32(117, 206, 252, 255);
    public static readonly Color32 black = new Color32(0, 0, 0, 255);
}
