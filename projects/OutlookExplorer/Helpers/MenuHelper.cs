using OfficeTextExpress.Common.Caches.CacheElements;
using OfficeTextExpress.Common.Helpers;
using OutlookExplorer.DataElements;
using System.Collections.Generic;
using System.Windows.Forms;

namespace OutlookExplorer.Helpers
{
	public static class MenuHelper
	{
		/// <summary>
		/// Resets every item to visible first, so an index missing from the dictionary means
		/// visible; keys at or above the item count are ignored.
		/// </summary>
		public static void ChangeContextMenuVisibility(ref ContextMenuStrip menu, Dictionary<int, bool> visibility)
		{
			for (int i = 0; i < menu.Items.Count; i++)
			{
				menu.Items[i].Visible = true;
			}

			for (int i = 0; i < menu.Items.Count; i++)
			{
				if (visibility.ContainsKey(i))
				{
					menu.Items[i].Visible = visibility[i];
				}
			}
		}

		/// <summary>
		/// set visibility for menu items based on the underlying type
		/// </summary>
		/// <param name="node">current node</param>
		/// <param name="visibility">visibility list</param>
		public static void SetContextMenuVisibility(RepositoryNode node, ref Dictionary<int, bool> visibility)
		{
			// Indexes 0 to 13 are positions in the context menu, so reordering menu items changes
			// which entry each one hides.
			visibility.Clear();

			// The root node hides all 14 entries.
			if (node.Tag is CacheRoot)
			{
				visibility.Add(0, false);
				visibility.Add(1, false);
				visibility.Add(2, false);
				visibility.Add(3, false);
				visibility.Add(4, false);
				visibility.Add(5, false);
				visibility.Add(6, false);
				visibility.Add(7, false);
				visibility.Add(8, false);
				visibility.Add(9, false);
				visibility.Add(10, false);
				visibility.Add(11, false);
				visibility.Add(12, false);
				visibility.Add(13, false);
			}
			else if (node.Tag is CacheTextBlock)
			{
				// A zero favourites limit hides the favourite entry for text blocks.
				if (ApplicationHelper.MaxFavoriten == 0)
				{
					visibility.Add(1, false);//favor
				}

				visibility.Add(5, false);//new tb
				visibility.Add(6, false);//new adr
				visibility.Add(7, false);//new folder
				visibility.Add(8, false);//new repos
				visibility.Add(13, false);//duplc
			}
			else if (node.Tag is CacheFolder)
			{
				CacheFolder tag = node.Tag as CacheFolder;

				//OE,Company and Private-Ordner
				if ((tag.IsRepositoryFolder && string.Equals(tag.GetKeyName(), RegistryHelper.Instance.RepositoryPaths["CompanyFolder"], System.StringComparison.OrdinalIgnoreCase)) ||
						(string.Equals(tag.GetKeyName(), RegistryHelper.Instance.RepositoryPaths["OeFolder"], System.StringComparison.OrdinalIgnoreCase)) ||
						 (string.Equals(tag.GetKeyName(), RegistryHelper.Instance.RepositoryPaths["PrivateFolder"], System.StringComparison.OrdinalIgnoreCase)))
				{
					visibility.Add(1, false);//favor
					visibility.Add(2, false);//edit te
					visibility.Add(3, false);//edit ad
					visibility.Add(4, false);//edit fo
					visibility.Add(5, false);//new tb
					visibility.Add(7, false);//new fo
					visibility.Add(8, false);//new rep
					visibility.Add(9, false);//new nop
					visibility.Add(10, false);//dlt tb
					visibility.Add(11, false);//dlt fo
					visibility.Add(12, false);//dlt rp

					visibility.Add(13, false);//duplc
				}
				else
				{
					visibility.Add(1, false);//favor
					visibility.Add(2, false);//edit te
					visibility.Add(3, false);//edit ad
					visibility.Add(4, false);//edit fo
					visibility.Add(9, false);//new nop
					visibility.Add(10, false);//dlt tb
					visibility.Add(11, false);//dlt fo
					visibility.Add(12, false);//dlt rp

					visibility.Add(13, false);//duplc
				}
			}
		}

	}
}
