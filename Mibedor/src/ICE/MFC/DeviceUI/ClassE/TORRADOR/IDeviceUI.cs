/*
 * Delegates for password entry, setting and configuration steps, plus contracts for disposable
 * record rows placed in a TableLayoutPanel and for settings user controls, both of which take live
 * results through UpdateLive.
 */
using System;
using System.Windows.Forms;
using Mibedor.Devices;

namespace Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR
{
	/// <summary>
	/// SetPasswordDelegate carries the text plus a success flag; EnterPasswordDelegate carries the
	/// text only.
	/// </summary>
	public delegate void SetPasswordDelegate (string passwordText, bool isSucess);
	public delegate void EnterPasswordDelegate (string passwordText);
	public delegate void PassConfigDelegate (Mibedor.ICE.MFC.DeviceUI.ClassE.TORRADOR.LocalEnums.LocalEnums.PasswordConfiguration config, string pass1Txt, string pass2Txt);
	public delegate void PassConfigContinueDel (bool contine);

	public delegate int MyDelegate();

	interface IGCPseudoRecord : IDisposable
	{
		void BeginSort();
		void EndSort();
		object TargetObject { get; }

		void AddRecordToTableRefresh( int rowNum, TableLayoutPanel tPanel );
		void AddRecordToTable(int rowNum, TableLayoutPanel tPanel );
		void RemoveRecord( TableLayoutPanel tPanel );

		void Update();
		void NextLine();
		void Commit();
		void UpdateLive(ICoreResultsE dat);
		void SetFocus();
		/// <summary>
		/// Compares this record with another on the given field index, so rows can be sorted by any
		/// field.
		/// </summary>
		int Compare(IGCPseudoRecord iRec, int fieldIndex );
	}

	interface IGCPseudoRecord_CalcAvgs
	{
		void ResetRecordChecks();
	}
	

	public enum OptionType
	{
		None,
		Calculation,
		Component,
		LiquidVolume,
		MoleWeight
	}

	interface IGCUserControl
	{
		void DoUpdate( IDeviceObject iObj );
		bool DoCommit();
		void UpdateLive(ICoreResultsE dat);
		bool ValidateBeforeLeaving();
		bool OnShowing();
	}
}
