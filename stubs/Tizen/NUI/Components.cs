// Part of the stand-in for the Tizen platform: NUI's components. A tap (from the host) on a button
// raises Clicked and runs its Command; on a switch it flips IsSelected and raises SelectedChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;

namespace Tizen.NUI.Components
{
    public class ClickedEventArgs : EventArgs
    {
    }

    public class SelectedChangedEventArgs : EventArgs
    {
        public bool IsSelected { get; internal set; }
    }

    public class ButtonStyle : ViewStyle
    {
        public ImageViewStyle Icon { get; set; }
    }

    public class Button : View
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(Button));

        private ImageView icon;
        private StringSelector iconURLSelector;
        private bool isEnabled = true;

        public Button()
        {
        }

        /// <summary>
        /// Only IsEnabled, IsSelectable and the icon's maximum size are taken from the style here,
        /// while NUI applies the whole style to the button.
        /// </summary>
        public Button(ButtonStyle style)
        {
            IsEnabled = style.IsEnabled ?? true;
            IsSelectable = style.IsSelectable ?? false;
            if (style.Icon?.MaximumSize != null)
            {
                Icon.MaximumSize = style.Icon.MaximumSize;
            }
        }

        public event EventHandler<ClickedEventArgs> Clicked;

        /// <summary>
        /// Text is a plain value here that only the host's listing shows, whereas NUI's button puts
        /// it into a text label inside the button.
        /// </summary>
        public string Text { get; set; }

        public ImageView Icon
        {
            get
            {
                if (icon == null)
                {
                    icon = new ImageView();
                    Add(icon);
                }
                return icon;
            }
        }

        public string IconURL
        {
            get => Icon.ResourceUrl;
            set => Icon.ResourceUrl = value;
        }

        /// <summary>The icon shows the Normal image, or the Disabled one while the button is disabled.</summary>
        public StringSelector IconURLSelector
        {
            get => iconURLSelector;
            set
            {
                iconURLSelector = value;
                IsEnabled = isEnabled;
            }
        }

        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                if (iconURLSelector != null)
                {
                    IconURL = value ? iconURLSelector.Normal : iconURLSelector.Disabled;
                }
            }
        }

        public bool IsSelectable { get; set; }

        public bool IsSelected { get; set; }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        internal virtual void Tap()
        {
            Clicked?.Invoke(this, new ClickedEventArgs());
            if (Command != null && Command.CanExecute(null))
            {
                Command.Execute(null);
            }
        }

        internal override string Describe() =>
            (Text == null ? string.Empty : $" \"{Text}\"") + (IsSelected ? " selected" : string.Empty)
            + (IsEnabled ? string.Empty : " disabled") + base.Describe();
    }

    public class Switch : Button
    {
        public event EventHandler<SelectedChangedEventArgs> SelectedChanged;

        internal override void Tap()
        {
            IsSelected = !IsSelected;
            SelectedChanged?.Invoke(this, new SelectedChangedEventArgs { IsSelected = IsSelected });
            base.Tap();
        }
    }

    public class RecyclerViewItem : Button
    {
        private TextLabel label;

        public TextLabel Label
        {
            get
            {
                if (label == null)
                {
                    label = new TextLabel();
                    Add(label);
                }
                return label;
            }
        }
    }

    public class DefaultLinearItem : RecyclerViewItem
    {
        private View extra;

        public new string Text
        {
            get => Label.Text;
            set => Label.Text = value;
        }

        public View Extra
        {
            get => extra;
            set
            {
                if (extra != null)
                {
                    Remove(extra);
                }
                extra = value;
                Add(value);
            }
        }
    }

    public class DefaultTitleItem : RecyclerViewItem
    {
    }

    public class ScrollableBase : View
    {
        public enum Direction
        {
            Horizontal,
            Vertical,
        }

        public Direction ScrollingDirection { get; set; }
    }

    public class ItemsLayouter
    {
    }

    public class LinearLayouter : ItemsLayouter
    {
    }

    public enum ItemSelectionMode
    {
        None,
        Single,
    }

    public class SelectionChangedEventArgs : EventArgs
    {
        public IEnumerable<object> PreviousSelection { get; internal set; }

        public IEnumerable<object> CurrentSelection { get; internal set; }
    }

    /// <summary>
    /// Makes a view from the templates for each item (and each group's header, when grouped), and
    /// makes them anew whenever a collection in its ItemsSource changes.
    /// </summary>
    public class CollectionView : ScrollableBase
    {
        private readonly List<INotifyCollectionChanged> watched = new List<INotifyCollectionChanged>();
        private IEnumerable itemsSource;
        private DataTemplate itemTemplate;
        private DataTemplate groupHeaderTemplate;
        private bool isGrouped;
        private object selectedItem;

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                Build();
            }
        }

        public DataTemplate ItemTemplate
        {
            get => itemTemplate;
            set
            {
                itemTemplate = value;
                Build();
            }
        }

        public DataTemplate GroupHeaderTemplate
        {
            get => groupHeaderTemplate;
            set
            {
                groupHeaderTemplate = value;
                Build();
            }
        }

        public bool IsGrouped
        {
            get => isGrouped;
            set
            {
                isGrouped = value;
                Build();
            }
        }

        public ItemsLayouter ItemsLayouter { get; set; }

        public ItemSelectionMode SelectionMode { get; set; }

        /// <summary>
        /// Every view is removed and made anew on each change, one view per item, with
        /// ItemsLayouter ignored, whereas NUI creates views only for the items in sight and reuses
        /// them.
        /// </summary>
        private void Build()
        {
            foreach (INotifyCollectionChanged collection in watched)
            {
                collection.CollectionChanged -= OnCollectionChanged;
            }
            watched.Clear();
            while (ChildCount > 0)
            {
                Remove(GetChildAt(0));
            }
            if (itemsSource == null || itemTemplate == null)
            {
                return;
            }
            Watch(itemsSource);
            foreach (object entry in itemsSource)
            {
                if (isGrouped && entry is IEnumerable group)
                {
                    if (groupHeaderTemplate != null)
                    {
                        AddItemView(groupHeaderTemplate, entry, false);
                    }
                    Watch(group);
                    foreach (object item in group)
                    {
                        AddItemView(itemTemplate, item, true);
                    }
                }
                else
                {
                    AddItemView(itemTemplate, entry, true);
                }
            }
        }

        private void Watch(IEnumerable collection)
        {
            if (collection is INotifyCollectionChanged notifier)
            {
                notifier.CollectionChanged += OnCollectionChanged;
                watched.Add(notifier);
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Build();
        }

        private void AddItemView(DataTemplate template, object item, bool selectable)
        {
            View view = (View)template.CreateContent();
            view.BindingContext = item;
            if (selectable && view is Button button)
            {
                button.IsSelected = item == selectedItem;
                button.Clicked += (sender, e) => Select(item);
            }
            Add(view);
        }

        private void Select(object item)
        {
            if (SelectionMode == ItemSelectionMode.None || item == selectedItem)
            {
                return;
            }
            object previous = selectedItem;
            selectedItem = item;
            foreach (Button button in Children.OfType<Button>())
            {
                button.IsSelected = button.BindingContext == item;
            }
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs
            {
                PreviousSelection = previous == null ? new List<object>() : new List<object> { previous },
                CurrentSelection = new List<object> { item },
            });
        }
    }

    public class AppBar : View
    {
        private IEnumerable<View> actions;

        public string Title { get; set; }

        public IEnumerable<View> Actions
        {
            get => actions;
            set
            {
                actions = value;
                foreach (View action in value)
                {
                    Add(action);
                }
            }
        }

        internal override string Describe() => $" \"{Title}\"" + base.Describe();
    }

    public class Page : View
    {
    }

    public class ContentPage : Page
    {
        private AppBar appBar;
        private View content;

        public AppBar AppBar
        {
            get => appBar;
            set
            {
                // Setting AppBar or Content again adds the new view beside the old one, which
                // stays a child here, whereas NUI takes the old one out first.
                appBar = value;
                Add(value);
            }
        }

        public View Content
        {
            get => content;
            set
            {
                content = value;
                Add(value);
            }
        }
    }

    /// <summary>Shows the page pushed last.</summary>
    public class Navigator : View
    {
        /// <summary>
        /// The page below is hidden at once and the new one added, without the transition that
        /// NUI's Navigator can play.
        /// </summary>
        public void Push(Page page)
        {
            if (ChildCount > 0)
            {
                GetChildAt(ChildCount - 1).Hide();
            }
            Add(page);
        }
    }

    public static class NUIWindowExtentions
    {
        public static Navigator GetDefaultNavigator(this Window window)
        {
            if (window.DefaultNavigator == null)
            {
                window.DefaultNavigator = new Navigator();
                window.Add(window.DefaultNavigator);
            }
            return window.DefaultNavigator;
        }
    }
}
