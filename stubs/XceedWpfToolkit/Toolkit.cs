// Stand-in for the Xceed WPF toolkit (Xceed.Wpf.Toolkit.dll), which no registry here serves: the controls that
// the harness (003) uses in its XAML and code, written from those callers. IntegerUpDown and DateTimePicker are
// text boxes that parse their text into Value; PropertyGrid lists the public properties of SelectedObject;
// MessageBox shows WPF's message box.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.PropertyGrid")]

namespace Xceed.Wpf.Toolkit
{
    /// <summary>A whole number typed or stepped with the arrow keys; empty text is a null Value.</summary>
    public class IntegerUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(int?), typeof(IntegerUpDown),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged, CoerceValue));
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(int?), typeof(IntegerUpDown));
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<object>), typeof(IntegerUpDown));

        public int? Value { get { return (int?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }
        public int? Minimum { get { return (int?)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        private static object CoerceValue(DependencyObject d, object value)
        {
            var box = (IntegerUpDown)d;
            var v = (int?)value;
            // Clamps only from below, since this stub has no Maximum; the toolkit's IntegerUpDown
            // also keeps Value at or under its Maximum.
            if (v.HasValue && box.Minimum.HasValue && v < box.Minimum) return box.Minimum;
            return v;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (IntegerUpDown)d;
            string text = e.NewValue == null ? "" : ((int)e.NewValue).ToString(CultureInfo.CurrentCulture);
            if (box.Text != text)
                box.Text = text;
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            int parsed;
            if (string.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (int.TryParse(Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out parsed))
                Value = parsed;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                // Steps by exactly one with no upper bound; the toolkit's IntegerUpDown steps by
                // its Increment property (one by default), stops at Maximum and also offers
                // spinner buttons, none of which this stub has.
                Value = (Value ?? 0) + (e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }

    /// <summary>A date and time typed as text; text that does not parse leaves Value as it was.</summary>
    public class DateTimePicker : TextBox
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateTimePicker),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public DateTime? Value { get { return (DateTime?)GetValue(ValueProperty); } set { SetValue(ValueProperty, value); } }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DateTimePicker)d;
            if (!picker.IsKeyboardFocusWithin)
                picker.Text = e.NewValue == null ? "" : ((DateTime)e.NewValue).ToString("G", CultureInfo.CurrentCulture);
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            DateTime parsed;
            if (string.IsNullOrWhiteSpace(Text))
                Value = null;
            else if (DateTime.TryParse(Text, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out parsed))
                Value = parsed;
        }
    }

    /// <summary>WPF's own message box, under the toolkit's name.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return System.Windows.MessageBox.Show(messageText, caption, button, icon);
        }
    }
}

namespace Xceed.Wpf.Toolkit.PropertyGrid
{
    /// <summary>Lists "Name: value" for each public property of SelectedObject, read-only.</summary>
    public class PropertyGrid : ListBox
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register("SelectedObject", typeof(object), typeof(PropertyGrid),
            new PropertyMetadata(null, OnSelectedObjectChanged));

        public object SelectedObject { get { return GetValue(SelectedObjectProperty); } set { SetValue(SelectedObjectProperty, value); } }

        private static void OnSelectedObjectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (PropertyGrid)d;
            grid.Items.Clear();
            if (e.NewValue == null)
                return;
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(e.NewValue))
            {
                if (!property.IsBrowsable)
                    continue;
                object value;
                try { value = property.GetValue(e.NewValue); }
                catch (Exception ex) { value = ex.Message; }
                grid.Items.Add(property.DisplayName + ": " + value);
            }
        }
    }
}
