/*
 * Extension method that adds an item to any IList<T>, as Add does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class ListUtils {

    public static void Push<T>(this IList<T> list, T item) {
        if (list == null) {
            list = new List<T>();
        }
        list.Add(item);
    }

}
