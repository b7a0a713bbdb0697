// Stands in for Xamarin.Forms: a colour as red, green, blue and alpha from 0 to 1.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public struct Color : IEquatable<Color>
    {
        public static readonly Color Black = new Color(0, 0, 0);
        public static readonly Color White = new Color(1, 1, 1);
        public static readonly Color Gray = FromRgb(128, 128, 128);

        /// <summary>
        /// Xamarin.Forms clamps each component to 0 to 1; this stub stores them unclamped.
        /// </summary>
        public Color(double r, double g, double b, double a = 1)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public double R { get; }
        public double G { get; }
        public double B { get; }
        public double A { get; }

        public static Color FromRgba(int r, int g, int b, int a)
        {
            return new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);
        }

        public static Color FromRgb(int r, int g, int b)
        {
            return FromRgba(r, g, b, 255);
        }

        /// <summary>
        /// Reads "RRGGBB" or "AARRGGBB", with or without a leading '#'.
        /// </summary>
        public static Color FromHex(string hex)
        {
            // Xamarin.Forms also reads three and four digit forms and gives Color.Default for
            // other lengths; this stub parses any length as one number and throws on non-hex
            // digits.
            var digits = hex.TrimStart('#');
            var value = uint.Parse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            var alpha = digits.Length == 8 ? (int)(value >> 24) : 255;
            return FromRgba((int)(value >> 16) & 0xFF, (int)(value >> 8) & 0xFF, (int)value & 0xFF, alpha);
        }

        public Color MultiplyAlpha(double alpha)
        {
            return new Color(R, G, B, A * alpha);
        }

        public string ToHex()
        {
            return $"#{Byte(A):X2}{Byte(R):X2}{Byte(G):X2}{Byte(B):X2}";
        }

        private static int Byte(double component)
        {
            return (int)Math.Round(component * 255);
        }

        public bool Equals(Color other)
        {
            return R == other.R && G == other.G && B == other.B && A == other.A;
        }

        public override bool Equals(object obj)
        {
            return obj is Color && Equals((Color)obj);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(R, G, B, A);
        }

        public static bool operator ==(Color left, Color right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Color left, Color right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return ToHex();
        }
    }
}
