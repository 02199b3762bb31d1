/*
 * Pins down the cache, event and licence rules the explorer pane relies on, in three test classes
 * that run one after another in the OutlookExplorer collection. The cache tests either build a
 * cache from a temp Repository through RepositoryCache.Instance.RebuildCache or wire CacheFolder
 * and CacheTextBlock trees by hand. The event tests each use a fresh EventAggregator. The pane
 * tests build a Pane and drive its context menus, while User.Answer closes the windows each action
 * raises, in order, and returns their titles for the assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Caches.RepositoryCache;
using OfficeTextExpress.Common.Eventaggregation.Events;
using OfficeTextExpress.Common.Eventaggregation.Presentation.Events;
using OutlookExplorer.Helpers;
using Xunit;

namespace Enterprise.Tests.OutlookExplorer
{
    /// <summary>
    /// The rules the pane's jobs rest on: cache and limits, cache renames, event aggregation, licence.
    /// </summary>
    [Collection("OutlookExplorer")]
    public class CacheRuleTests
    {
        [Fact]
        public void TheFileOverTheLimitIsCountedNotAddedAndReported()
        {
            var repo = new Repository();
            // With these two blocks the private folder holds three .rtf blocks, Signature_de,
            // Thanks_en and Zebra_en, next to the ~$Signature_de.rtf lock file the Repository
            // constructor writes.
            Repository.Block(repo.Private, "Thanks_en", "Thank you");
            Repository.Block(repo.Private, "Zebra_en", "Z");
            // Register writes the three folders to the settings and rereads them; the next test
            // shows that a folder no setting names comes back with no repository type.
            repo.Register();
            CacheRoot root = null;
            // With 2 passed last, the rebuild is expected to raise exactly one "Text blocks:
            // error" box, which the single OK answer closes, and still return the root.
            var seen = User.Answer(() => root = RepositoryCache.Instance.RebuildCache(new List<DirectoryInfo> { new DirectoryInfo(repo.Private) }, 500, 2), User.Press("OK"));
            Assert.Equal(new[] { "Text blocks: error" }, seen);
            var folder = (CacheFolder)root.GetChildren().Single();
            Assert.Equal(CacheItemType.Private, folder.GetRepositoryType());
            Assert.True(folder.IsRepositoryFolder);
            // Two of the three blocks are kept, and the lock file, whose display name would start
            // with ~$, is never one of them.
            Assert.Equal(2, folder.GetLeafChildren("*.rtf").Count);
            Assert.DoesNotContain(folder.GetLeafChildren("*.rtf"), b => b.GetDisplayName().StartsWith("~$"));
        }

        [Fact]
        public void AFolderNotSetInTheSettingsHasNoRepositoryType()
        {
            var repo = new Repository();
            // The repository is never registered here and its root is a fresh folder, so no
            // setting names it.
            CacheRoot root = RepositoryCache.Instance.RebuildCache(new List<DirectoryInfo> { new DirectoryInfo(repo.Root) }, 500, -1);
            Assert.Equal(CacheItemType.None, root.GetChildren().Single().GetRepositoryType());
            // The cache root's own key is the fixed name Root, not a path.
            Assert.Equal("Root", root.GetKeyName());
        }

        [Fact]
        public void ARenamedFolderMovesItsDescendants()
        {
            // A hand-built chain company > Offers > Old > Offer_de, with full paths as keys; each
            // child is added to its parent below.
            var company = new CacheFolder("/r/company", "company", null, CacheItemType.Company, true);
            var offers = new CacheFolder("/r/company/Offers", "Offers", company, CacheItemType.Company, false);
            var old = new CacheFolder("/r/company/Offers/Old", "Old", offers, CacheItemType.Company, false);
            var block = new CacheTextBlock("/r/company/Offers/Old/Offer_de.rtf", "Offer_de", old, CacheItemType.None);
            company.AddChild(offers);
            offers.AddChild(old);
            old.AddChild(block);

            // The old key is given in upper case, so the match is expected to ignore case, and
            // every descendant key is rewritten: /r/company/Offers/Old/Offer_de.rtf becomes
            // /r/company/Quotes/Old/Offer_de.rtf.
            company.RenameChild("/R/COMPANY/OFFERS", "/r/company/Quotes", "Quotes");
            Assert.Equal("/r/company/Quotes", offers.GetKeyName());
            Assert.Equal("Quotes", offers.FolderName);
            Assert.Equal("/r/company/Quotes/Old/Offer_de.rtf", block.GetKeyName());
            // A block's FilePath is its folder's path without the file name, and its display name
            // stays the file name without extension.
            Assert.Equal("/r/company/Quotes/Old", block.FilePath);
            Assert.Equal("Offer_de", block.GetDisplayName());

            // Removing by the new key is expected to leave company with no folder children.
            company.RemoveChild("/r/company/Quotes");
            Assert.Empty(company.GetFolderChildren());
        }

        [Fact]
        public void TheLanguagePatternPicksTheBlocks()
        {
            var folder = new CacheFolder("/r/p", "p", null, CacheItemType.Private, true);
            // Four blocks that test the language suffix: _de, _en, a bare trailing underscore, and
            // no suffix.
            foreach (string name in new[] { "A_de", "B_en", "C_", "D" })
                folder.AddChild(new CacheTextBlock("/r/p/" + name + ".rtf", name, folder, CacheItemType.None));
            // A subfolder named like a matching file, to show that folders are not returned as
            // leaves.
            folder.AddChild(new CacheFolder("/r/p/sub_de.rtf", "sub_de.rtf", folder, CacheItemType.Private, false));
            // *_de.rtf matches only A_de and *_.rtf only C_; *.RTF matches all four blocks despite
            // the upper-case extension, and the sub_de.rtf folder appears in none of the results.
            Assert.Equal(new[] { "A_de" }, folder.GetLeafChildren("*_de.rtf").Select(b => b.GetDisplayName()));
            Assert.Equal(new[] { "C_" }, folder.GetLeafChildren("*_.rtf").Select(b => b.GetDisplayName()));
            Assert.Equal(4, folder.GetLeafChildren("*.RTF").Count);
        }
    }

    [Collection("OutlookExplorer")]
    public class EventAggregationRuleTests
    {
        /// <summary>
        /// An int-payload event type private to these tests, so no other subscriber shares it.
        /// </summary>
        private class NumberEvent : CompositePresentationEvent<int>
        {
        }

        private class Listener
        {
            public readonly List<int> Got = new List<int>();
            public void On(int n) => Got.Add(n);
            public bool Even(int n) => n % 2 == 0;
        }

        [Fact]
        public void TheFilterPicksThePayloadsAndUnsubscribeEndsTheSubscription()
        {
            var aggregator = new EventAggregator();
            var listener = new Listener();
            // Subscribed with true as third argument and Listener.Even as the filter, so odd
            // payloads are meant to be skipped.
            SubscriptionToken token = aggregator.GetEvent<NumberEvent>().Subscribe(listener.On, ThreadOption.PublisherThread, true, listener.Even);
            // GetEvent returns one instance per event type, so every call below reaches the same
            // subscription.
            Assert.Same(aggregator.GetEvent<NumberEvent>(), aggregator.GetEvent<NumberEvent>());
            // Trace: 1 fails the filter, 2 is delivered, and 4 is published after Unsubscribe,
            // which leaves Got as [2].
            aggregator.GetEvent<NumberEvent>().Publish(1);
            aggregator.GetEvent<NumberEvent>().Publish(2);
            aggregator.GetEvent<NumberEvent>().Unsubscribe(token);
            aggregator.GetEvent<NumberEvent>().Publish(4);
            Assert.Equal(new[] { 2 }, listener.Got);
        }

        [Fact]
        public void AWeaklyHeldSubscriberIsDroppedOnceCollected()
        {
            var aggregator = new EventAggregator();
            var got = new List<int>();
            // The listener is created in a separate method so that no local of this frame keeps it
            // reachable; collect, wait for finalizers, collect again then lets it be reclaimed
            // before the publish.
            WeakReference listener = Subscribe(aggregator, got);
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            aggregator.GetEvent<NumberEvent>().Publish(2);
            Assert.False(listener.IsAlive);
            Assert.Empty(got);
        }

        /// <summary>
        /// Returns only a weak reference; with false as third argument the aggregator is expected
        /// to hold the listener weakly, and got is reachable from the listener only through its
        /// field.
        /// </summary>
        private static WeakReference Subscribe(EventAggregator aggregator, List<int> got)
        {
            var listener = new ForwardingListener(got);
            aggregator.GetEvent<NumberEvent>().Subscribe(listener.On, ThreadOption.PublisherThread, false, null);
            return new WeakReference(listener);
        }

        /// <summary>
        /// The subscribed delegate targets this object, so whether this object is still alive
        /// decides whether the publish reaches got.
        /// </summary>
        private class ForwardingListener
        {
            private readonly List<int> _got;
            public ForwardingListener(List<int> got) { _got = got; }
            public void On(int n) => _got.Add(n);
        }
    }

    [Collection("OutlookExplorer")]
    public class PaneRuleTests
    {
        [Fact]
        public void TheTrialTheAddInGrantsItselfSetsTheLimits()
        {
            // The first Pane built in the process runs the licence check once through its static
            // flag; these assertions read the limits that check left behind.
            new Pane(new Repository()).Dispose();
            Assert.True(LicenceHelper.IsLicenceValid);
            Assert.Equal(9999, LicenceHelper.MaxTBcount);
            Assert.Equal(3, LicenceHelper.MaxRepositoryCount);
            Assert.True(LicenceHelper.WithLanguageSelection);
        }

        [Fact]
        public void WithoutAnOpenMailNothingIsInsertedAndTheUserIsTold()
        {
            var repo = new Repository();
            using (var pane = new Pane(repo))
            {
                // The mail window is closed before the block is sent, so the add-in has no open
                // mail to insert into.
                pane.Mail.Close(Microsoft.Office.Interop.Outlook.OlInspectorClose.olDiscard);
                // CopyToMail on the Signature_de block; two error boxes are expected, each closed
                // by its own OK.
                var seen = User.Answer(() => pane.Menu(Path.Combine(repo.Private, "Signature_de.rtf"), "CopyToMail"), User.Press("OK"), User.Press("OK"));
                Assert.Equal(new[] { "Error", "Error" }, seen);
                Assert.Equal(string.Empty, pane.Mail.Body);
            }
        }

        [Fact]
        public void AFolderIsNotRenamedOntoAnExistingOne()
        {
            var repo = new Repository();
            string offers = Path.Combine(repo.Company, "Offers");
            // A Quotes folder beside Offers makes the rename collide.
            repo.Dir("company/Quotes");
            using (var pane = new Pane(repo))
            {
                // The first answer types Quotes into the rename dialog, whose title is seen[0];
                // the second presses OK on the warning that follows.
                var seen = User.Answer(() => pane.Menu(offers, "RenameFolderMenuItem"), User.Type("NameTextBox", "Quotes"), User.Press("OK"));
                Assert.Equal("Warning", seen[1]);
                // The block stays on disk under Offers and the tree node keeps its old name.
                Assert.True(File.Exists(Path.Combine(offers, "Offer_de.rtf")));
                Assert.Equal("Offers", pane.Node(offers).Text);
            }
        }

        [Fact]
        public void TheNewFolderDialogRefusesAnExistingNameAndProposesAFreeOne()
        {
            var repo = new Repository();
            // With New folder taken, the dialog is expected to propose New folder (2).
            repo.Dir("private/New folder");
            using (var pane = new Pane(repo))
            {
                string proposed = null;
                var seen = User.Answer(() => pane.Menu(repo.Private, "AddNewFolder"),
                    dialog =>
                    {
                        proposed = ((System.Windows.Forms.TextBox)dialog.Controls.Find("NameTextBox", true).Single()).Text;
                        // A nested Answer raises _level, so the outer timer ignores the message
                        // box it closes; the OK on each refused name is answered inside, which
                        // leaves seen with the dialog's title only.
                        User.Answer(() => User.Type("NameTextBox", "New folder")(dialog), User.Press("OK"));
                        // A name with a double quote is refused in the same way.
                        User.Answer(() => User.Type("NameTextBox", "Bad\"Name")(dialog), User.Press("OK"));
                        // Neither name was accepted, so the dialog is closed by hand.
                        dialog.Close();
                    });
                Assert.Equal("New folder (2)", proposed);
                Assert.Equal(new[] { "New folder" }, seen);
                // Neither attempt added a node, and the ~$ lock file is not shown either.
                Assert.Equal(new[] { "New folder", "Signature_de" }, pane.NodeTexts(pane.Node(repo.Private)));
            }
        }

        [Fact]
        public void ABlockGoneFromDiskIsReportedOnDelete()
        {
            var repo = new Repository();
            string block = Path.Combine(repo.Private, "Signature_de.rtf");
            using (var pane = new Pane(repo))
            {
                // The file is removed after the pane has built its tree, so the node still exists.
                File.Delete(block);
                // the viewer reports the missing file when the block is selected
                var seen = User.Answer(() => pane.Menu(block, "DeleteFileMenuItem"), User.Press("OK"), User.Press("Yes"), User.Press("OK"));
                // An error from the viewer on selection, the delete confirmation answered Yes,
                // then a warning, after which the node is still in the tree.
                Assert.Equal(new[] { "Error", "Delete text block", "Warning" }, seen);
                Assert.Single(pane.Tree.Nodes.Find(block, true));
            }
        }
    }
}
