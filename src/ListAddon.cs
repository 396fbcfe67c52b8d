/*
 * Extension returning a random list element; an empty list makes the index throw.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListAddon 
{
    
    public static T RandomItem<T>(this List<T> list)
    {
        return list[Random.Range(0, list.Count)];
    }
}
