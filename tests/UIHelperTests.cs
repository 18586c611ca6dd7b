/*
 * Checks UIHelper's page queries against one fixed page and XAP address, set once for the whole
 * class. Checks its ancestor searches against trees that xUnit rebuilds for each test. The main
 * tree has a template part that reaches the panel only through the visual tree. A separate
 * unattached chain of 64 panels gives a deep search that must come back negative. The deep
 * searches run on a task with a timeout.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using Xunit;

namespace solbeBex.Client.Utility.Tests
{
    public class UIHelperTests
    {
        private readonly Panel _panel = new Panel();
        private readonly FrameworkElement _part = new FrameworkElement();
        private readonly Control _control;
        private Panel _deepest = new Panel();

        /// <summary>
        /// Runs once before the first test, so every test reads the same static Application and
        /// page. The query holds id=7 and Mode with an escaped space, which the parameter test
        /// depends on.
        /// </summary>
        static UIHelperTests()
        {
            new Application(new Uri("http://localhost/app/ClientBin/App.xap"));
            HtmlPage.Load(new Uri("http://localhost/app/Default.aspx?id=7&Mode=Edit%20all"));
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so these trees are never shared between
        /// tests. The tree runs _part to _control to _panel. _deepest starts at a separate root and
        /// ends at the innermost of 64 nested panels.
        /// </summary>
        public UIHelperTests()
        {
            _control = new Control(_part);
            _panel.Children.Add(_control);
            // The chain is never attached to _panel, so a search from _deepest climbs 64 levels,
            // finds neither _panel nor a Control, and must stop.
            for (var i = 0; i < 64; i++)
            {
                var inner = new Panel();
                _deepest.Children.Add(inner);
                _deepest = inner;
            }
        }

        [Fact]
        public void GetCurrentWebPageAddress_DropsTheQuery()
        {
            Assert.Equal("http://localhost/app/Default.aspx", UIHelper.GetCurrentWebPageAddress());
        }

        [Fact]
        public void GetCurrentWebHostAddress_IsTheXapFolder()
        {
            Assert.Equal("http://localhost/app/ClientBin/", UIHelper.GetCurrentWebHostAddress());
        }

        [Fact]
        public void GenerateWebLink_LinksThisPageWithOneUpperCasedParameter()
        {
            // The expected link keeps the page address without its old query and upper-cases both
            // halves: id and a1 become ID=A1.
            Assert.Equal("http://localhost/app/Default.aspx?ID=A1", UIHelper.GenerateWebLink("id", "a1"));
        }

        [Fact]
        public void GetCurrentWebPageParameters_AreTheQueryUnescapedAndUpperCased()
        {
            // id=7 becomes ID=7, and Mode=Edit%20all is unescaped and upper-cased to MODE=EDIT
            // ALL.
            var expected = new Dictionary<string, string> { { "ID", "7" }, { "MODE", "EDIT ALL" } };
            Assert.Equal(expected, UIHelper.GetCurrentWebPageParameters());
        }

        [Fact]
        public void IsImplicitParent_FollowsTheLogicalChainButNotToTheElementItself()
        {
            Assert.True(_control.IsImplicitParent(_panel, false));
            // Starting at _panel itself must give false, so the search may not count the element
            // it starts from.
            Assert.False(_panel.IsImplicitParent(_panel));
        }

        [Fact]
        public void IsImplicitParent_ReachesATemplatePartsContainerOnlyThroughTheVisualTree()
        {
            Assert.True(_part.IsImplicitParent(_panel));
            Assert.False(_part.IsImplicitParent(_panel, false));
            // Waiting at most 10 seconds turns a search that never ends into a failed assertion
            // instead of a blocked test run.
            var search = Task.Run(() => _deepest.IsImplicitParent(_panel));
            Assert.True(search.Wait(TimeSpan.FromSeconds(10)), "the search of a deep tree must not hang");
            Assert.False(search.Result);
        }

        [Fact]
        public void IsImplicitParent_ThrowsOnANullParent()
        {
            Assert.Throws<InvalidOperationException>(() => _control.IsImplicitParent(null));
        }

        [Fact]
        public void FindAncestor_FindsATemplatePartsContainerOnlyThroughTheVisualTree()
        {
            Assert.Same(_panel, _part.FindAncestor<Panel>());
            Assert.Null(_part.FindAncestor<Panel>(false));
        }

        [Fact]
        public void FindAncestor_TakesASubclassAndGivesNullWhereNothingMatches()
        {
            // The control is part's first visual ancestor and derives from UIElement, so it
            // matches before _panel. _control's only ancestor is _panel, and the control itself is
            // not counted, so the search gives null.
            Assert.Same(_control, _part.FindAncestor<UIElement>());
            Assert.Null(_control.FindAncestor<Control>());
            var search = Task.Run(() => _deepest.FindAncestor<Control>());
            Assert.True(search.Wait(TimeSpan.FromSeconds(10)), "the search of a deep tree must not hang");
            Assert.Null(search.Result);
        }
    }
}
