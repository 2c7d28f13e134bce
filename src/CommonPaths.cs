/*
 * Folder prefixes, each ending in a slash, for building GUI and AR paths.
 */
using UnityEngine;

public static class CommonPaths
{
    public static readonly string Gui = "GUI/";
    public static readonly string AR = "AR/";
}
