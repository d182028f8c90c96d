/*
 * Extension method that returns the smallest Rect covering a rect and any number of others, taking
 * the minimum of every xMin and yMin and the maximum of every xMax and yMax.
 */
using System.Linq;
using UnityEngine;

public static class RectEx
{
    public static Rect Union(this Rect rect, params Rect[] other) {
        // A null or empty params array returns the rect unchanged.
        if (other == null || other.Length == 0) {
            return rect;
        }
        if (other.Length == 1 && other[0] == rect) {
            return rect;
        }
        var xMin = Mathf.Min(rect.xMin,
                   other.Select(x => x.xMin)
                   .Aggregate(Mathf.Min));
        var yMin = Mathf.Min(rect.yMin,
                   other.Select(x => x.yMin)
                   .Aggregate(Mathf.Min));
        var xMax = Mathf.Max(rect.xMax,
                   other.Select(x => x.xMax)
                   .Aggregate(Mathf.Max));
        var yMax = Mathf.Max(rect.yMax,
                   other.Select(x => x.yMax)
                   .Aggregate(Mathf.Max));
        // For example, rects spanning (0,0)-(2,2) and (1,1)-(3,3) give MinMaxRect(0,0,3,3).
        return Rect.MinMaxRect(xMin, yMin, xMax, yMax);
    }
}
