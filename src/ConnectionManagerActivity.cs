/*
 * An Activity subclass that adds no members of its own.
 */
using UnityEngine;

public class ConnectionManagerActivity : Activity
{
}
