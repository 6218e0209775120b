/*
 * One test walks a fixed list of forms and boxes from Responder, Common and ContactLists. For
 * each, it asks ComponentResourceManager for the invariant-culture resource set under that type's
 * name, then creates the form and disposes it. A failure reports the type's full name.
 * Registration is set once before the loop, because the About box needs it while it is built.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using Xunit;

namespace Tests
{
	// Each form and box reads its resources under its own type's name while it is built; a missing one stops it opening.
	public class ResourcesTests
	{
		[Fact]
		public void EveryFormFindsItsResources()
		{
			// A new form or box has to be added here to be checked.
			Type[] forms = {
				typeof(Responder.AboutDlg), typeof(Responder.AppliedRuleDlg), typeof(Responder.IExplorerBox), typeof(Responder.InsertFlashDlg),
				typeof(Responder.MainForm), typeof(Responder.UnsubscribeStatisticsDlg), typeof(ContactLists.ColumnEditor),
				typeof(Common.ExcelExplorerBox), typeof(Common.SheetsBox), typeof(ContactLists.ContactListBox), typeof(ContactLists.ContactListBoxOld),
				typeof(ContactLists.ContactListsBox), typeof(ContactLists.ContactListsBoxOld), typeof(ContactLists.ContactsDatabasesBox),
				typeof(ContactLists.Export.Db.DatabaseExportWizard), typeof(ContactLists.Export.Db.SelectTableBox),
				typeof(ContactLists.Export.Text.ExportExcel2Wizard), typeof(ContactLists.Export.Text.SaveTextFormatDlg),
				typeof(ContactLists.Export.Text.TextExportWizard), typeof(ContactLists.Extract.ExtractSpecificStatusWizard),
				typeof(ContactLists.Extract.ExtractSurplusWizard), typeof(ContactLists.Extract.ExtractWizard), typeof(ContactLists.FromToBox),
				typeof(ContactLists.Import.Db.TextFormatBox), typeof(ContactLists.Import.Text.AnyFileImportWizard),
				typeof(ContactLists.Import.Text.TextImportWizard), typeof(ContactLists.Import.WAB.WABImportWizard), typeof(ContactLists.ListsStatisticsDlg),
				typeof(ContactLists.MoveToBox), typeof(ContactLists.OutlookContactsBox), typeof(ContactLists.SearchEmailDlg),
				typeof(ContactLists.SelectFieldsBox), typeof(ContactLists.Subscription.SubscriptionScopeBox), typeof(ContactLists.SubscriptionWizard),
				typeof(ContactLists.ToBox) };
			// The About box shows the edition, which the program reads at its start.
			Responder.m.Registration = new Common.Registration("vendor-site.example", "ea", "autoresponder", Responder.m.HKEY);
			// Each instance is disposed as soon as its constructor has read the resources, so no
			// window outlives the loop.
			foreach (Type form in forms)
			{
				// createIfNotExists is true and tryParents false, so only a resource set filed
				// under this exact type's full name passes; resources filed under another name
				// fail here.
				Assert.True(new ComponentResourceManager(form).GetResourceSet(CultureInfo.InvariantCulture, true, false) != null, form.FullName);
				((IDisposable)Activator.CreateInstance(form)).Dispose();
			}
		}
	}
}
