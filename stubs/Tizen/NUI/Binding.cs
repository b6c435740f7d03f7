// Part of the stand-in for the Tizen platform: NUI's data binding. A binding reads its path from the
// BindingContext, follows INotifyPropertyChanged, and an object without its own context takes its parent's.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace Tizen.NUI.Binding
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime,
    }

    public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);

    public delegate object CreateDefaultValueDelegate(BindableObject bindable);

    public sealed class BindableProperty
    {
        private object defaultValue;
        private BindingPropertyChangedDelegate propertyChanged;
        private CreateDefaultValueDelegate defaultValueCreator;

        /// <summary>
        /// The name, the two types and the default binding mode are ignored here, so each binding
        /// carries values only from the source to the target, unlike NUI, where a mode can also
        /// send them back.
        /// </summary>
        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, BindingPropertyChangedDelegate propertyChanged = null,
            CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty
            {
                defaultValue = defaultValue,
                propertyChanged = propertyChanged,
                defaultValueCreator = defaultValueCreator,
            };
        }

        internal object DefaultValue(BindableObject bindable) =>
            defaultValueCreator != null ? defaultValueCreator(bindable) : defaultValue;

        internal void Changed(BindableObject bindable, object oldValue, object newValue) =>
            propertyChanged?.Invoke(bindable, oldValue, newValue);
    }

    public class BindableObject
    {
        private readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();
        private readonly Dictionary<BindableProperty, string> bindings = new Dictionary<BindableProperty, string>();
        private object bindingContext;
        private INotifyPropertyChanged watchedSource;

        internal bool HasOwnBindingContext { get; private set; }

        public object BindingContext
        {
            get => HasOwnBindingContext ? bindingContext : InheritedBindingContext;
            set
            {
                bindingContext = value;
                HasOwnBindingContext = true;
                OnBindingContextChanged();
            }
        }

        internal virtual object InheritedBindingContext => null;

        public object GetValue(BindableProperty property) =>
            values.TryGetValue(property, out object value) ? value : property.DefaultValue(this);

        public void SetValue(BindableProperty property, object value)
        {
            object oldValue = GetValue(property);
            values[property] = value;
            if (!Equals(oldValue, value))
            {
                property.Changed(this, oldValue, value);
            }
        }

        public void SetBinding(BindableProperty targetProperty, string path)
        {
            bindings[targetProperty] = path;
            ApplyBindings(null);
        }

        internal virtual void OnBindingContextChanged()
        {
            ApplyBindings(null);
        }

        /// <summary>Sets each bound property from the context, or only those bound to changedPath.</summary>
        private void ApplyBindings(string changedPath)
        {
            object source = BindingContext;
            INotifyPropertyChanged notifier = bindings.Count > 0 ? source as INotifyPropertyChanged : null;
            if (watchedSource != notifier)
            {
                if (watchedSource != null)
                {
                    watchedSource.PropertyChanged -= OnSourcePropertyChanged;
                }
                watchedSource = notifier;
                if (notifier != null)
                {
                    notifier.PropertyChanged += OnSourcePropertyChanged;
                }
            }
            if (source == null)
            {
                return;
            }
            foreach (KeyValuePair<BindableProperty, string> binding in bindings)
            {
                // The path is looked up as a single property name on the context, so a dotted path
                // such as A.B finds nothing and leaves the target unset, unlike NUI, which follows
                // each step of the path.
                PropertyInfo property = source.GetType().GetProperty(binding.Value);
                if (property != null && (changedPath == null || changedPath == binding.Value))
                {
                    SetValue(binding.Key, property.GetValue(source));
                }
            }
        }

        private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ApplyBindings(e.PropertyName);
        }
    }

    public class DataTemplate
    {
        private readonly Func<object> loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            this.loadTemplate = loadTemplate;
        }

        public object CreateContent() => loadTemplate();
    }

    public class Command : ICommand
    {
        private readonly Action<object> execute;

        public Command(Action<object> execute)
        {
            this.execute = execute;
        }

        /// <summary>
        /// Handlers are dropped here, so nothing is ever told that CanExecute changed, unlike NUI's
        /// Command, which keeps them and raises the event when asked to.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => execute(parameter);
    }
}
