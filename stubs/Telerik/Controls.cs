// Stand-in for Telerik UI for WPF's buttons, tabs, ribbon, confirm dialog and theme switch (the
// product is not served): only the members this project calls, written from its callers. Each
// control derives from the WPF control it stands for; the confirm dialog is a WPF MessageBox.
// Theming is not rebuilt.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.ChartView")]
[assembly: XmlnsDefinition("http://schemas.telerik.com/2008/xaml/presentation", "Telerik.Windows.Controls.RibbonView")]

namespace Telerik.Windows.Controls
{
    public class RadButton : Button { }

    public class RadTabItem : TabItem { }

    public class RadTabControl : TabControl
    {
        public new event EventHandler<RadSelectionChangedEventArgs> SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new RadSelectionChangedEventArgs(e.AddedItems));
        }
    }

    public class RadSelectionChangedEventArgs : EventArgs
    {
        public RadSelectionChangedEventArgs(IList addedItems)
        {
            AddedItems = addedItems;
        }

        public IList AddedItems { get; }
    }

    public class DialogParameters
    {
        public object Header { get; set; }
        public object Content { get; set; }
        public EventHandler<WindowClosedEventArgs> Closed { get; set; }
    }

    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }

    public static class RadWindow
    {
        /// <summary>Asks with OK and Cancel, then reports the answer through Closed.</summary>
        public static void Confirm(DialogParameters parameters)
        {
            var answer = MessageBox.Show(parameters.Content?.ToString(), parameters.Header?.ToString(), MessageBoxButton.OKCancel, MessageBoxImage.Question);
            parameters.Closed?.Invoke(null, new WindowClosedEventArgs { DialogResult = answer == MessageBoxResult.OK });
        }
    }

    public class Theme { }

    public class Windows8Theme : Theme { }

    public static class StyleManager
    {
        /// <summary>
        /// Setting a theme only stores it in this stub; Telerik's StyleManager restyles its
        /// controls with the chosen theme.
        /// </summary>
        public static Theme ApplicationTheme { get; set; }
    }
}

namespace Telerik.Windows.Controls.RibbonView
{
    /// <summary>
    /// Here the ribbon only lays its groups side by side; Telerik's RadRibbonView has tabs that
    /// hold the groups.
    /// </summary>
    public class RadRibbonView : StackPanel
    {
        public RadRibbonView()
        {
            Orientation = Orientation.Horizontal;
        }
    }

    /// <summary>
    /// A plain GroupBox keeps its size, whereas Telerik's ribbon groups collapse into smaller
    /// layouts when space runs short.
    /// </summary>
    public class RadRibbonGroup : GroupBox { }

    /// <summary>A button that shows its content (an icon) above its Text.</summary>
    public class RadRibbonButton : Button
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(RadRibbonButton));

        private static readonly ControlTemplate ButtonTemplate = CreateTemplate();

        public RadRibbonButton()
        {
            Template = ButtonTemplate;
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        private static ControlTemplate CreateTemplate()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(Panel.BackgroundProperty, Brushes.Transparent);
            panel.SetValue(MarginProperty, new Thickness(4, 2, 4, 2));
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Text") { RelativeSource = RelativeSource.TemplatedParent });
            panel.AppendChild(text);
            return new ControlTemplate(typeof(RadRibbonButton)) { VisualTree = panel };
        }
    }

    /// <summary>A ribbon button that opens its DropDownContent below itself when clicked.</summary>
    [ContentProperty("DropDownContent")]
    public class RadRibbonDropDownButton : RadRibbonButton
    {
        private readonly Popup popup = new Popup { StaysOpen = false };

        public RadRibbonDropDownButton()
        {
            popup.PlacementTarget = this;
        }

        public UIElement DropDownContent
        {
            get { return popup.Child; }
            set { popup.Child = value; }
        }

        public bool IsOpen
        {
            get { return popup.IsOpen; }
            set { popup.IsOpen = value; }
        }

        protected override void OnClick()
        {
            base.OnClick();
            IsOpen = true;
        }
    }
}
