/*
 * Serializable holder for one array of integer pattern numbers.
 */
using UnityEngine;
using System;

[Serializable]
public class PatternOrder
{
    public int[] _iPatternNo;
}
