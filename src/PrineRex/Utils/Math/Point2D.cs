/*
 * Integer 2D point with vector arithmetic and conversion to and from the four unit directions held
 * in the directions array.
 */
using System;

namespace PrineRex.Utils.Math
{
    /// <summary>
    /// A grid position or a unit offset; y grows northward. Compared by value.
    /// </summary>
    [Serializable]
    public struct Point2D : IEquatable<Point2D>
    {
        public int x;
        public int y;

        public static readonly Point2D zero = new Point2D(0, 0);
        public static readonly Point2D minusOne = new Point2D(-1, -1);
        public static readonly Point2D N = new Point2D(0, 1);
        public static readonly Point2D E = new Point2D(1, 0);
        public static readonly Point2D S = new Point2D(0, -1);
        public static readonly Point2D W = new Point2D(-1, 0);

        /// <summary>
        /// FromDirection indexes this array by the enum's number, so DirectionTetra value 0 maps to
        /// N, 1 to E, 2 to S and 3 to W.
        /// </summary>
        private static readonly Point2D[] directions = { N, E, S, W };

        public Point2D(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        /// <summary>
        /// A direction whose number is outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        public static Point2D FromDirection(DirectionTetra direction)
        {
            return directions[(int)direction];
        }

        /// <summary>
        /// A point that is not a unit direction, such as zero or (2, 0), gets -1 from IndexOf and
        /// is cast without a check.
        /// </summary>
        public DirectionTetra ToDirection()
        {
            return (DirectionTetra)Array.IndexOf(directions, this);
        }

        public Point2D Opposite()
        {
            return new Point2D(-x, -y);
        }

        public static Point2D operator +(Point2D a, Point2D b)
        {
            return new Point2D(a.x + b.x, a.y + b.y);
        }

        public static Point2D operator -(Point2D a, Point2D b)
        {
            return new Point2D(a.x - b.x, a.y - b.y);
        }

        public static bool operator ==(Point2D a, Point2D b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public static bool operator !=(Point2D a, Point2D b)
        {
            return !(a == b);
        }

        public bool Equals(Point2D other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            // Only a boxed Point2D can be equal; any other object, null included, is not.
            return obj is Point2D && this == (Point2D)obj;
        }

        public override int GetHashCode()
        {
            // Multiplying x by the odd 397 spreads it before the XOR. For example, (1, 2) hashes
            // to 397 ^ 2 = 399.
            return x * 397 ^ y;
        }

        public override string ToString()
        {
            return "(" + x + ", " + y + ")";
        }
    }
}
