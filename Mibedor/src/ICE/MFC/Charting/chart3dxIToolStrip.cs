/*
 * Callbacks for the chart closing and for analyses being added, removed, selected or changing
 * text.
 */
namespace Mibedor.ICE.MFC.Charting
{
	interface Chart3DXIToolStrip	
	{
		void OnChartClosed();
		void OnSelectedAnalysisChanged(Chart3DXAnalysis analysis);
		void OnAnalysisAdded(Chart3DXAnalysis analysis);
		void OnAnalysisRemoved(Chart3DXAnalysis analysis);
		void OnAnalysisTextChanged(Chart3DXAnalysis analysis); 
	}
}
