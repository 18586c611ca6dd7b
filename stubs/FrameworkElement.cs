// Stand-in for the Silverlight runtime: the element tree, with each element's logical and visual parent.
using System.Collections.ObjectModel;

namespace System.Windows
{
    public class DependencyObject
    {
        internal DependencyObject VisualParent { get; set; }
    }

    public class UIElement : DependencyObject
    {
    }

    public class FrameworkElement : UIElement
    {
        public DependencyObject Parent { get; internal set; }

        public string Name { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; }
    }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly Panel _owner;

        internal UIElementCollection(Panel owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            // Adding an element that already has a parent is not checked here, so the element is
            // just rewired. Silverlight throws InvalidOperationException in that case.
            item.VisualParent = _owner;
            if (item is FrameworkElement element) element.Parent = _owner;
        }
    }

    public class Control : FrameworkElement
    {
        public Control(FrameworkElement templatePart)
        {
            templatePart.VisualParent = this;
        }
    }
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static DependencyObject GetParent(DependencyObject reference)
        {
            return reference.VisualParent;
        }
    }
}
