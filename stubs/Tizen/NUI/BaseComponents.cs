// Part of the stand-in for the Tizen platform: NUI's views. A view keeps its children, properties
// and visibility; a fixed width or height specification sets its size. The host prints and taps them.
using System;
using System.Collections.Generic;
using Tizen.NUI.Binding;

namespace Tizen.NUI
{
    public class Touch
    {
        private readonly PointStateType state;

        internal Touch(PointStateType state)
        {
            this.state = state;
        }

        /// <summary>
        /// The point index is ignored here and each call returns the one state the touch was made
        /// with, whereas NUI returns the state of the point asked for.
        /// </summary>
        public PointStateType GetState(uint point) => state;
    }
}

namespace Tizen.NUI.BaseComponents
{
    public class View : BindableObject, IDisposable
    {
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(View));
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Create(nameof(Background), typeof(PropertyMap), typeof(View));

        private readonly List<View> children = new List<View>();
        private int widthSpecification;
        private int heightSpecification;

        public event EventHandlerWithReturnType<object, TouchEventArgs, bool> TouchEvent;

        public View Parent { get; private set; }

        public string Name { get; set; }

        public LayoutItem Layout { get; set; }

        public float SizeWidth { get; set; }

        public float SizeHeight { get; set; }

        public Size2D Size2D
        {
            get => new Size2D((int)SizeWidth, (int)SizeHeight);
            set
            {
                SizeWidth = value.Width;
                SizeHeight = value.Height;
            }
        }

        public int WidthSpecification
        {
            get => widthSpecification;
            set
            {
                widthSpecification = value;
                // A negative specification is only stored here and leaves the size as it was,
                // whereas in NUI the negative layout policies ask the layout to make the view
                // match its parent or wrap its content.
                if (value >= 0)
                {
                    SizeWidth = value;
                }
            }
        }

        public int HeightSpecification
        {
            get => heightSpecification;
            set
            {
                heightSpecification = value;
                if (value >= 0)
                {
                    SizeHeight = value;
                }
            }
        }

        public Size2D MaximumSize { get; set; }

        public Extents Margin { get; set; }

        public Vector4 CornerRadius { get; set; }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public PropertyMap Background
        {
            get => (PropertyMap)GetValue(BackgroundProperty);
            set => SetValue(BackgroundProperty, value);
        }

        public string BackgroundImage { get; set; }

        public float Opacity { get; set; } = 1.0f;

        public bool ThemeChangeSensitive { get; set; }

        public bool Visibility { get; private set; } = true;

        public bool Disposed { get; private set; }

        public uint ChildCount => (uint)children.Count;

        internal IReadOnlyList<View> Children => children;

        public View GetChildAt(uint index) => children[(int)index];

        public void Add(View child)
        {
            child.Parent?.Remove(child);
            children.Add(child);
            child.Parent = this;
            if (!child.HasOwnBindingContext)
            {
                child.OnBindingContextChanged();
            }
        }

        public void Remove(View child)
        {
            if (children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public void Show() => Visibility = true;

        public void Hide() => Visibility = false;

        public void Dispose()
        {
            Dispose(DisposeTypes.Explicit);
        }

        protected virtual void Dispose(DisposeTypes type)
        {
            // Disposing here only sets Disposed and leaves the view and its children in place,
            // whereas NUI also releases the native object behind the view.
            Disposed = true;
        }

        /// <summary>A view that exists and is not disposed counts as true.</summary>
        public static implicit operator bool(View view) => (object)view != null && !view.Disposed;

        internal override object InheritedBindingContext => Parent?.BindingContext;

        internal override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            foreach (View child in children.ToArray())
            {
                if (!child.HasOwnBindingContext)
                {
                    child.OnBindingContextChanged();
                }
            }
        }

        /// <summary>True when a handler took the touch.</summary>
        internal bool RaiseTouch(PointStateType state) =>
            TouchEvent != null && TouchEvent(this, new TouchEventArgs { Touch = new Touch(state) });

        /// <summary>What a user sees on the view, for the host's listing.</summary>
        internal virtual string Describe()
        {
            string text = string.Empty;
            if (BackgroundColor != null && BackgroundColor.A > 0)
            {
                text += $" background {BackgroundColor}";
            }
            if (Background != null)
            {
                text += $" background {Background}";
            }
            if (BackgroundImage != null)
            {
                text += $" image {BackgroundImage}";
            }
            if (Opacity < 1)
            {
                text += $" opacity {Opacity}";
            }
            return text;
        }

        public class TouchEventArgs : EventArgs
        {
            public Touch Touch { get; internal set; }
        }
    }

    public class TextLabel : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextLabel));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor { get; set; }

        public float PixelSize { get; set; }

        public string FontFamily { get; set; }

        public HorizontalAlignment HorizontalAlignment { get; set; }

        public VerticalAlignment VerticalAlignment { get; set; }

        internal override string Describe() => $" \"{Text}\"" + base.Describe();
    }

    public class ImageView : View
    {
        public static readonly BindableProperty ResourceUrlProperty = BindableProperty.Create(nameof(ResourceUrl), typeof(string), typeof(ImageView));

        public string ResourceUrl
        {
            get => (string)GetValue(ResourceUrlProperty);
            set => SetValue(ResourceUrlProperty, value);
        }

        internal override string Describe() => (ResourceUrl == null ? string.Empty : " " + ResourceUrl) + base.Describe();
    }

    public class ViewStyle
    {
        public bool? IsEnabled { get; set; }

        public bool? IsSelectable { get; set; }
    }

    public class ImageViewStyle : ViewStyle
    {
        public Size2D MaximumSize { get; set; }
    }

    public class StringSelector
    {
        public string Normal { get; set; }

        public string Pressed { get; set; }

        public string Disabled { get; set; }
    }
}
