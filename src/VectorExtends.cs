/*
 * Returns a copy of the vector with the component picked by the Vector value replaced. Any other
 * value leaves the vector unchanged.
 */
using UnityEngine;

public static class VectorExtends {
    public static Vector3 SetIndex (this Vector3 position, float value, Vector index) {
        if (index == Vector.X)
            position = new Vector3(value, position.y, position.z);
        else if (index == Vector.Y)
            position = new Vector3(position.x, value, position.z);
        else if (index == Vector.Z)
            position = new Vector3(position.x, position.y, value);

        return position;
    }
}
