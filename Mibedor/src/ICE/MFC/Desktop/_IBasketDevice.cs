/*
 * Contract for a desktop holder of one device application and its file: splitter positions, save
 * state, committing and loading contents, resetting the owner to a new application and file name,
 * showing windows, adding variable keys, marquee text, printing and tooltips. DatabaseDisplayStyle
 * picks how the variable database shows, from None (0) to Selected (5).
 */
using Mibedor.Devices;
using Mibedor.ICE.MFC.Desktop;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Mibedor.ICE.MFC.Desktop
{
	public enum DatabaseDisplayStyle
	{
		None = 0,
		Tree = 1,
		All = 2,
		LockoutOnly = 3,
		DatabaseDynamic = 4,
		Selected = 5
	}

	interface IBasketDevice
	{
		int SplitterMenu						{ get; }
		int SplitterCal							{ get; }
		int SplitterVariables					{ get; }
		bool HasFileName						{ get; }
		
		IDeviceApplication App					{ get; }
		bool CanSave							{ get; }

		string FileName							{ get; set; }

		void OnUnitChange();
		
		void ContentsCommit();
		void ResetOwner(IDeviceApplication pIApp, string fName);
		void ContentsLoad();
		void OnShutdown();
		void OnLanguageChange();


		
		void ShowWindow(DeskContent form);
		void SetVariableDatabaseVisible(DeskContent form, DatabaseDisplayStyle style);

		void AddKeysToTopWindow(List<IVariableAttribute> keys);
		void AddKey(TreeNode node);

		void SetMarqueeText();
		void SetMarqueeText(DeskContent form, string fName );
		
		System.Drawing.Printing.PrintDocument Publish();

		void SetToolTipState(bool state);
	}
}
