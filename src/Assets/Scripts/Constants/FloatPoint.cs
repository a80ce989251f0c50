/*
 * A mutable point of three floats that converts to and from Unity's Vector3 and compares by value.
 */
using UnityEngine;

namespace Assets.scripts.Constants
{
    public struct FloatPoint
    {
        public float X;
        public float Y;
        public float Z;

        public FloatPoint(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public FloatPoint(Vector3 point)
        {
            X = point.x;
            Y = point.y;
            Z = point.z;
        }

        public static FloatPoint Default = new FloatPoint(0,0,0);

        public Vector3 GetVector3Point()
        {
            return new Vector3(X,Y,Z);
        }

        public bool Equals(FloatPoint other)
        {
            // float.Equals treats NaN as equal to NaN, whereas the == operator below uses float
            // ==, where NaN never equals anything, so the two disagree only for NaN coordinates.
            return X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(null, obj))
                return false;
            return obj is FloatPoint && Equals((FloatPoint)obj);
        }

        public override int GetHashCode()
        {
            // Only X and Y feed the hash and Z is left out; equal points still get equal hashes,
            // since equal points share X and Y.
            return (X.GetHashCode() * 397) ^ Y.GetHashCode();
        }

        public static bool operator ==(FloatPoint obj1, FloatPoint obj2)
        {
            return obj1.X == obj2.X && obj1.Y == obj2.Y && obj1.Z == obj2.Z;
        }

        public static bool operator !=(FloatPoint obj1, FloatPoint obj2)
        {
            return !(obj1 == obj2);
        }
    }
}
