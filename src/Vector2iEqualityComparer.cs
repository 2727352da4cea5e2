/*
 * Lets hashed collections compare Vector2i keys by their x and y fields alone.
 */
using System.Collections.Generic;
using UnityEngine;

class Vector2iEqualityComparer : IEqualityComparer<Vector2i>
{
    public bool Equals(Vector2i v1, Vector2i v2)
    {
        return v1.x == v2.x && v1.y == v2.y;
    }

    public int GetHashCode(Vector2i v)
    {
        // Equal vectors always hash alike; for example (1,2) gives 1*7 + 2*13 = 33.
        return v.x * 7 + v.y * 13;
    }
}
