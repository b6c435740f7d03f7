// Part of the stand-in for the Tizen platform: NUI's value types, layouts, visuals and theme.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class Color
    {
        public static readonly Color Transparent = new Color(0, 0, 0, 0);
        public static readonly Color White = new Color(1, 1, 1, 1);

        public Color(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>"#RRGGBB" or "#RRGGBBAA".</summary>
        public Color(string hex)
        {
            float Channel(int index) => int.Parse(hex.Substring(1 + 2 * index, 2), NumberStyles.HexNumber) / 255f;
            R = Channel(0);
            G = Channel(1);
            B = Channel(2);
            A = hex.Length > 7 ? Channel(3) : 1;
        }

        public float R { get; }

        public float G { get; }

        public float B { get; }

        public float A { get; }

        public override string ToString() =>
            "#" + string.Concat(new[] { R, G, B, A }.Select(channel => ((int)Math.Round(channel * 255)).ToString("X2")));
    }

    public class Vector2
    {
        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }

        public float Y { get; }
    }

    public class Vector4
    {
        public Vector4(float x, float y, float z, float w)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        public float X { get; }

        public float Y { get; }

        public float Z { get; }

        public float W { get; }
    }

    public class Size2D
    {
        public Size2D(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public class Extents
    {
        public Extents(ushort start, ushort end, ushort top, ushort bottom)
        {
            Start = start;
            End = end;
            Top = top;
            Bottom = bottom;
        }

        public ushort Start { get; }

        public ushort End { get; }

        public ushort Top { get; }

        public ushort Bottom { get; }
    }

    public enum HorizontalAlignment
    {
        Begin,
        Center,
        End,
    }

    public enum VerticalAlignment
    {
        Top,
        Center,
        Bottom,
    }

    public enum DisposeTypes
    {
        Explicit,
        Implicit,
    }

    public enum PointStateType
    {
        Down,
        Up,
    }

    public delegate TReturn EventHandlerWithReturnType<TSender, TEventArgs, TReturn>(TSender sender, TEventArgs e);

    /// <summary>Scale-independent pixels are pixels here.</summary>
    public static class GraphicsTypeExtensions
    {
        public static int SpToPx(this int sp) => sp;

        public static Size2D SpToPx(this Size2D sp) => sp;

        public static Extents SpToPx(this Extents sp) => sp;
    }

    public static class LayoutParamPolicies
    {
        public const int MatchParent = -1;
        public const int WrapContent = -2;
    }

    /// <summary>Layouts are kept but not computed: a view's size is the one it is given.</summary>
    public class LayoutItem
    {
    }

    public class LinearLayout : LayoutItem
    {
        public enum Orientation
        {
            Horizontal,
            Vertical,
        }

        public Orientation LinearOrientation { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        public Size2D CellPadding { get; set; }
    }

    public class RelativeLayout : LayoutItem
    {
        public enum Alignment
        {
            Start,
            Center,
            End,
        }

        /// <summary>
        /// Does nothing in this stub, and the view is not laid out by it; NUI records the alignment
        /// on the view for RelativeLayout to use when laying out its children.
        /// </summary>
        public static void SetHorizontalAlignment(View view, Alignment alignment)
        {
        }

        /// <summary>
        /// Does nothing in this stub; NUI records the vertical alignment on the view for
        /// RelativeLayout.
        /// </summary>
        public static void SetVerticalAlignment(View view, Alignment alignment)
        {
        }
    }

    public class PropertyValue
    {
        internal readonly object Value;

        public PropertyValue(object value)
        {
            Value = value;
        }

        public override string ToString() => Value?.ToString();
    }

    public class PropertyArray : IDisposable
    {
        private readonly List<PropertyValue> values = new List<PropertyValue>();

        public void PushBack(PropertyValue value)
        {
            values.Add(value);
        }

        public uint Count() => (uint)values.Count;

        public override string ToString() => string.Join(" ", values);

        /// <summary>
        /// Does nothing in this stub; NUI's PropertyArray frees its native array here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>A visual's description; the host shows its values.</summary>
    public class PropertyMap : IDisposable
    {
        private readonly List<KeyValuePair<string, PropertyValue>> entries = new List<KeyValuePair<string, PropertyValue>>();

        public PropertyMap Add(string key, PropertyValue value)
        {
            entries.Add(new KeyValuePair<string, PropertyValue>(key, value));
            return this;
        }

        public override string ToString() => string.Join(" ", entries.Select(entry => entry.Value));

        /// <summary>
        /// Does nothing in this stub; NUI's PropertyMap frees its native map here.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public enum GradientVisualSpreadMethodType
    {
        Pad,
        Reflect,
        Repeat,
    }

    public abstract class VisualMap : IDisposable
    {
        public abstract PropertyMap OutputVisualMap { get; }

        public void Dispose()
        {
        }
    }

    public class ImageVisual : VisualMap
    {
        public string URL { get; set; }

        public override PropertyMap OutputVisualMap =>
            new PropertyMap().Add("visualType", new PropertyValue("IMAGE")).Add("url", new PropertyValue(URL));
    }

    public class GradientVisual : VisualMap
    {
        public Vector2 StartPosition { get; set; }

        public Vector2 EndPosition { get; set; }

        public PropertyArray StopColor { get; set; }

        public GradientVisualSpreadMethodType SpreadMethod { get; set; }

        public override PropertyMap OutputVisualMap =>
            new PropertyMap().Add("visualType", new PropertyValue("GRADIENT")).Add("stopColor", new PropertyValue(StopColor));
    }

    public class ThemeChangedEventArgs : EventArgs
    {
        internal ThemeChangedEventArgs(string themeId)
        {
            ThemeId = themeId;
        }

        public string ThemeId { get; }

        /// <summary>
        /// Fixed to true in this stub, where ChangePlatformTheme is the only place that raises
        /// ThemeChanged. NUI gives false when the application itself sets a theme.
        /// </summary>
        public bool IsPlatformThemeChanged => true;
    }

    /// <summary>The platform theme starts light at each start; the host's theme command changes it.</summary>
    public static class ThemeManager
    {
        public static event EventHandler<ThemeChangedEventArgs> ThemeChanged;

        public static string PlatformThemeId { get; private set; }

        internal static void ChangePlatformTheme(string themeId)
        {
            PlatformThemeId = themeId;
            ThemeChanged?.Invoke(null, new ThemeChangedEventArgs(themeId));
        }

        internal static void Reset()
        {
            ThemeChanged = null;
            PlatformThemeId = "org.tizen.default-light-theme";
        }
    }
}
