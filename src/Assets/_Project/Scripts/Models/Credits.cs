/*
 * Holds one credit entry's title and name as Unity-serializable plain data.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditObject
{
    public string title = string.Empty;
    public string name = string.Empty;
    private float destroyTime = 20f;
}
