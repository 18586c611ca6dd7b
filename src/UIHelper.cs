using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Media;

namespace solbeBex.Client.Utility
{
    public static class UIHelper
    {
        private static readonly string HostAbsoluteUri;
        private static readonly IDictionary<string, string> _queryString;
        private static readonly string _absoluteCurrentPageUri;

        static UIHelper()
        {
            // Only InvalidOperationException is swallowed. After it, or when Host.Source is null,
            // all three fields stay null.
            try
            {
                if (Application.Current.Host.Source!=null)
                {
                    HostAbsoluteUri = Application.Current.Host.Source.AbsoluteUri;
                    _queryString = new Dictionary<string, string>(5);
                    // Keys and values are stored upper-cased, so lookups in this dictionary must
                    // use upper-case keys. Of two keys that differ only by case, the last one is kept.
                    foreach (var pair in HtmlPage.Document.QueryString)
                        _queryString[pair.Key.ToUpper()] = pair.Value.ToUpper();

                    _absoluteCurrentPageUri = HtmlPage.Document.DocumentUri.AbsoluteUri;    
                }
            }
            catch (InvalidOperationException)
            {
            }

        }


        /// <summary>
        /// Возвращает абсолбютный адрес текущей Web-Страницы
        /// </summary>
        public static string GetCurrentWebPageAddress()
        {
            var s = _absoluteCurrentPageUri;
            var i = s.IndexOf("?");
            if (i != -1)
            {
                s = s.Substring(0, i);
            }
            return s;
        }
        /// <summary>
        /// Возвращает абсолбютный адрес текущего Web-Домена
        /// </summary>
        public static string GetCurrentWebHostAddress()
        {
            var s = HostAbsoluteUri;
            var i = s.LastIndexOf("/");
            if (i != -1)
            {
                s = s.Substring(0, i + 1);
            }
            return s;
        }
        /// <summary>
        /// Формирует Hyperlink для текущего Web-приложения
        /// </summary>
        public static string GenerateWebLink(string keyName, string value)
        {
            // Key and value are upper-cased to match how the query parameters are stored when the
            // page is read.
            return string.Format("{0}?{1}={2}", GetCurrentWebPageAddress(), keyName.ToUpper(), value.ToUpper());
        }
        /// <summary>
        /// Возвращает параметры текущей страницы
        /// </summary>
        public static IDictionary<string, string> GetCurrentWebPageParameters()
        {
            // Returns the shared dictionary itself, so changes made by a caller are seen by every
            // other caller.
            return _queryString;
        }


        #region [ Extension — FrameworkElement ]
            /// <summary>
            /// Возвращает признак того, является ли <paramref name="parent"/> родительским объединением относительно целевого элемента <paramref name="element"/>
            /// </summary>
            /// <param name="element">Ссылка на целевой элемент</param>
            /// <param name="parent">Ссылка на контейнер, родительство которого необходимо определить в иерархии объединений</param>
            /// <param name="includeTemplatedParent">Признак - следует ли учитывать в иерархии родительских путей <seealso cref="System.Windows.TemplatePartAttribute "/></param>
            /// <returns>Возвращает true - в случае успешного определения родительства или False во всех остальных случаях</returns>
            /// <exception cref="System.InvalidOperationException">Если <paramref name="parent"/> равен Null</exception> 
            public static bool IsImplicitParent(this FrameworkElement element, UIElement parent, bool includeTemplatedParent = true)
            {
                // includeThis is false so that element is not reported as its own parent. Each
                // step above it passes true.
                return IsImplicitParent(element, parent, false, includeTemplatedParent);
            }

            private static bool IsImplicitParent(this FrameworkElement element, UIElement parent, bool includeThis, bool includeTemplatedParent)
            {
                if (parent == null) throw new InvalidOperationException("Агрумент parent не может быть Null");
                if (includeThis)
                    if (element == parent) return true;

                bool result = false;
                // The logical parent is searched first, and the whole chain up to the root is
                // walked before the visual parent is considered.
                if (element.Parent != null) result = IsImplicitParent((FrameworkElement)element.Parent, parent, true, includeTemplatedParent);

                // When includeTemplatedParent is false, only the logical Parent chain is searched.
                // Otherwise the visual parent is tried only after the logical chain has failed, and
                // only where it is not the logical parent already searched.
                if (result || (!includeTemplatedParent))
                    return result;  // exit...

                var p = VisualTreeHelper.GetParent(element);
                if (p != null && p != element.Parent)
                result = IsImplicitParent((FrameworkElement)p, parent, true,includeTemplatedParent);
                
                return result;
            }
        #endregion

        /// <summary>
        /// Метод определяет ссылку на объект заданного типа T из иерархии объединений начинающейся со свойства Parent объекта-источника <paramref name="element"/>.
        /// В случае если объект заданного типа не был найден, возвращает NULL
        /// </summary>
        /// <typeparam name="T">Тип целевого элемента</typeparam>
        /// <param name="element">Ссылка на объект-источник</param>
        public static T FindAncestor<T>(this FrameworkElement element) where T : DependencyObject
        {
            // By default the visual-tree parent is also searched when the logical chain finds
            // nothing.
            return FindAncestorUpstairs<T>(element, false, true);
        }

        /// <summary>
        /// Метод определяет ссылку на объект заданного типа T из иерархии объединений начинающейся со свойства Parent объекта-источника <paramref name="element"/>.
        /// В случае если объект заданного типа не был найден, возвращает NULL
        /// </summary>
        /// <typeparam name="T">Тип целевого элемента</typeparam>
        /// <param name="element">Ссылка на объект-источник</param>
        /// <param name="useTemplatedParent">Признак - следует ли учитывать в иерархии родительских путей <seealso cref="System.Windows.TemplatePartAttribute "/></param>
        public static T FindAncestor<T>(this FrameworkElement element, bool useTemplatedParent) where T : DependencyObject
        {
            return FindAncestorUpstairs<T>(element, false, useTemplatedParent);
        }

        private static T FindAncestorUpstairs<T>(this DependencyObject element, bool includeThis, bool useTemplatedParent) where T : DependencyObject
        {
            if (element==null) return default(T);

            if (includeThis)
                if (element.GetType() == typeof(T) || element.GetType().IsSubclassOf(typeof (T)))
                    return (T)element;

            // Elements that are not FrameworkElement have no logical Parent, so for them only the
            // visual parent is tried.
            if (element is FrameworkElement && (((FrameworkElement)element).Parent!=null))
            {
                    var result = FindAncestorUpstairs<T>(((FrameworkElement) element).Parent, true, useTemplatedParent);
                    if (result!=null)
                        return result;
            }

            if (!useTemplatedParent) return default(T);  // EXIT...

            var p = VisualTreeHelper.GetParent(element);
            // A visual parent that is the logical parent has been searched above already.
            if (element is FrameworkElement && p == ((FrameworkElement)element).Parent) return default(T);
            // Passing true here means that once the search moves to a visual parent, it keeps
            // checking both the logical and the visual parents further up.
            return FindAncestorUpstairs<T>(p, true, true);            
        }

    }
}
