/*
 * Contract for a disposable row object that places itself at a numbered row of a TableLayoutPanel
 * and removes itself from it. It also refreshes, commits and accepts live ICoreResultsE data.
 */
using System;
using System.Windows.Forms;
using Mibedor.ICE.Types.Interfaces;

namespace Mibedor.ICE.Devices.ClassE.UI.TORRADOR
{
    internal interface IGCPseudoRecord : IDisposable
    {
        void BeginSort();
        void EndSort();
        object TargetObject { get; }
        void AddRecordToTableRefresh(Int32 rowNum, TableLayoutPanel tPanel);
        void AddRecordToTable(Int32 rowNum, TableLayoutPanel tPanel);
        void RemoveRecord(TableLayoutPanel tPanel);
        void Update();
        void NextLine();
        void Commit();
        void UpdateLive(ICoreResultsE dat);
        void SetFocus();
        /// <summary>
        /// Orders this record against another by the field selected with fieldIndex, returning an
        /// Int32; BeginSort and EndSort are the other sort-related members.
        /// </summary>
        Int32 Compare(IGCPseudoRecord iRec, Int32 fieldIndex);
    }
}
