/*
 * Holds the static read-only neighbourEvalute, set to 1; the constructor is empty.
 */
using UnityEngine;

public class Const
{
    public Const()
    {
        
    }

    public static readonly int neighbourEvalute = 1;
}
