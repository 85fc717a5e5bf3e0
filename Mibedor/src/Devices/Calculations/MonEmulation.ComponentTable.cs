/*
 * Builds the in-memory component property table that every DatatableRecord copies from. The table
 * is created once, through a static field initializer, and has one DataTable row per component and
 * 32 typed columns in the positions the Field enum names. A row's position serves as the
 * component's table index. Names and CompAbriviations cache the first two columns as string
 * arrays, built on first read; MaxTableItems exposes the row count for index checks; and
 * _getSaturatedConc maps an ISO temperature option to a fixed value.
 */
using System.Data;

namespace Mibedor.Devices.Calculations
{
    sealed partial class MonEmulation
    {
        /// <summary>
        /// Shared by every DatatableRecord; nothing here adds or removes rows after it is built.
        /// </summary>
        private static DataTable dt = _createDataTable();
        /// <summary>
        /// Filled on the first read of Names and CompAbriviations; null means the cache is not
        /// built yet.
        /// </summary>
        private static string[] names = null;
        private static string[] compAbriviations = null;

        static DataTable _createDataTable()
        {
            // Column positions come from insertion order and must match the Field enum, because
            // records read cells by (int)Field rather than by column name.
            DataTable dt = new DataTable("Flexdata");
            // Holds the exact text that DatatableRecord's name lookup compares against through the
            // Names cache.
            dt.Columns.Add(new DataColumn("Name", typeof(string)));//0
            dt.Columns.Add(new DataColumn("CompAbriviation", typeof(string)));//1
            // Read as MolarMass. GPAResults weights it by mole fraction into the stream molar mass
            // and uses it again for weight percentages.
            dt.Columns.Add(new DataColumn("Mole Weight", typeof(float)));//2
            // GPAResults weights this by mole fraction into the stream RVP.
            dt.Columns.Add(new DataColumn("Reid Vapor", typeof(float)));//3
            // Weighted by mole fraction into the ideal gravity, which zFactor then turns into a
            // real relative density.
            dt.Columns.Add(new DataColumn("Gas Relative Density", typeof(float)));//4
            // Read as RelDensLig and weighted by liquid-volume percent in GPAResults.
            dt.Columns.Add(new DataColumn("Liquid Relative Density", typeof(float)));//5
            dt.Columns.Add(new DataColumn("Lbs/Gal", typeof(float)));//6
            // Per-component GPM factor, which GPAResults scales by mole percent and the
            // base-condition factor.
            dt.Columns.Add(new DataColumn("Gal/1000 scf", typeof(float)));//7
            // The gross and net dry heating values are each weighted by mole fraction and summed
            // into the stream heating values.
            dt.Columns.Add(new DataColumn("Gross Dry BTU", typeof(float)));//8
            dt.Columns.Add(new DataColumn("Net Dry BTU", typeof(float)));//9
            dt.Columns.Add(new DataColumn("HV Sup. MJ/m3", typeof(float)));//10
            dt.Columns.Add(new DataColumn("HV Inf. MJ/m3", typeof(float)));//11
            dt.Columns.Add(new DataColumn("Hv Sup_MJ_kg", typeof(float)));//12
            dt.Columns.Add(new DataColumn("HV Inf_MJ_kg", typeof(float)));//13
            // Read as DensLiquid. GPAResults divides each component's weight percent by it to get
            // liquid-volume shares.
            dt.Columns.Add(new DataColumn("Relative Density Liquid 1", typeof(float)));//14
            dt.Columns.Add(new DataColumn("Carbon Weight", typeof(float)));//15
            dt.Columns.Add(new DataColumn("Gross Dry BTU/lb", typeof(float)));//16
            dt.Columns.Add(new DataColumn("ISO Molar Mass", typeof(float)));//17
            dt.Columns.Add(new DataColumn("ISO Sum. factor At 0C", typeof(float)));//18
            dt.Columns.Add(new DataColumn("ISO Sum. factor At 15C", typeof(float)));//19
            dt.Columns.Add(new DataColumn("ISO Sum. factor At 15.55C", typeof(float)));//20
            dt.Columns.Add(new DataColumn("ISO Sum. factor At 20C", typeof(float)));//21
            dt.Columns.Add(new DataColumn("ISO CV Sup. kJ/mol At 0C", typeof(float)));//22
            dt.Columns.Add(new DataColumn("ISO CV Sup. kJ/mol At 15C", typeof(float)));//23
            dt.Columns.Add(new DataColumn("ISO CV Sup. kJ/mol At 15.55C", typeof(float)));//24
            dt.Columns.Add(new DataColumn("ISO CV Sup. kJ/mol At 20C", typeof(float)));//25
            dt.Columns.Add(new DataColumn("ISO CV Sup. kJ/mol At 25C", typeof(float)));//26
            dt.Columns.Add(new DataColumn("Hydrogen Atoms", typeof(float)));//27
            // The byte columns convert each row's integer literals to byte when the row is added,
            // so every value in these columns must fit 0 to 255.
            dt.Columns.Add(new DataColumn("US Component Code", typeof(byte)));//28
            dt.Columns.Add(new DataColumn("UK Component Code", typeof(byte)));//29
            // Read as AGA8CmpCode. CmpID turns it into an edbGlobalComponentID, with anything
            // above 30 becoming None, and GPAResults locates and groups components by it.
            dt.Columns.Add(new DataColumn("AGA8 Component Code", typeof(byte)));//30
            // Only the four C6+ rows hold values other than 255 here: 0 through 3, in row order.
            dt.Columns.Add(new DataColumn("Split Code", typeof(byte)));//31
            // Each row supplies 32 values in column order. A row's position is its table index,
            // which DatatableRecord stores and TableIndex returns, so inserting or reordering rows
            // changes the index of every later component.
            dt.Rows.Add(new object[]{"Acetylene","NA",26.0373f,0.0f,.899f,.42323f,3.5286f,.1949f,1477.7f,1427.3f,55.038f,53.159f,49.981f,48.274f,.42521f,24.0214f,21488.0f,26.03728f,.0936f,.0836f,.0833f,.0808f,1301.86f,1301.37f,1301.35f,1301.21f,1301.05f,2,22,122,3,255});
            // Air carries AGA8 code 1, the same as Nitrogen, so CmpID and the AGA8-based grouping
            // in GPAResults treat the two alike.
            dt.Rows.Add(new object[]{"Air","NA",28.96546f,0.0f,1f,.87606f,7.3039f,.10475f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,.87599f,0.0f,0.0f,28.96546f,.0f,.0f,.0f,.0f,.0f,.0f,.0f,.0f,.0f,0,26,126,1,255});
            dt.Rows.Add(new object[]{"Argon","NA",39.948f,0.0f,1.3792f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,39.948f,.0307f,.0273f,.0272f,.0262f,.0f,.0f,.0f,.0f,.0f,0,46,146,20,255});
            // Ammonia is one of eight rows with AGA8 code 255, together with COS, CS2, HCL,
            // Hydrogen Cyanid, NO2, NO and N2O, so CmpID reports None for each of them.
            dt.Rows.Add(new object[]{"Ammonia","NA",17.0305f,212.0f,.588f,.6173f,5.1466f,.087401f,435.41f,359.83f,16.22f,13.401f,22.519f,18.605f,.61805f,0.0f,9680.0f,17.03052f,.123f,.11f,.1096f,.1062f,384.57f,383.51f,383.47f,383.16f,382.81f,3,255,0,255,255});
            // Benzene shares AGA8 code 14 with n-Hexane, Cyclohexane, Methylcyclo C5 and the four
            // C6+ rows, so any lookup by that code picks up all of them.
            dt.Rows.Add(new object[]{"Benzene","NA",78.1118f,3.226f,2.697f,.88444f,7.3738f,.2798f,3750.5f,3599.3f,139.69f,134.05f,42.284f,40.578f,.88495f,72.0642f,18178.0f,78.11184f,.2752f,.2527f,.252f,.246f,3305.12f,3302.9f,3302.81f,3302.16f,3301.43f,6,255,0,14,255});
            // Butanes, Butene-1, Butenes, i-Butene, both butadienes, CIS-2-Butene, Trans-2-Butene
            // and n-Butane all carry AGA8 code 11, while i-Butane has 10.
            dt.Rows.Add(new object[]{"Butanes","NA",58.1222f,62.105f,2.0068f,.57351f,4.7816f,.32117f,3264.6f,3012.4f,121.6f,112.2f,49.467f,45.645f,.57412f,48.0428f,21266f,58.1222f,.1953f,.1781f,.1776f,.1729f,2878.78f,2875.17f,2875.04f,2873.98f,2872.8f,10,33,133,11,255});
            dt.Rows.Add(new object[]{"Butene-1","NA",56.1063f,62.42f,1.9372f,.60044f,5.006f,.29603f,3087f,2885.7f,114.98f,107.46f,48.456f,45.286f,.60106f,48.0428f,20832f,56.10632f,.1964f,.1776f,.177f,.1721f,2721.57f,2718.71f,2718.6f,2717.76f,2716.82f,8,28,128,11,255});
            dt.Rows.Add(new object[]{"Butenes","NA",56.1063f,55.56f,1.9372f,.60964f,5.0827f,.29166f,3077.4f,2875.9f,114.62f,107.1f,48.306f,45.137f,.61024f,48.0428f,20767f,56.10632f,.2019f,.1823f,.1816f,.1765f,2713.1f,2710.24f,2710.14f,2709.3f,2708.35f,8,32,132,11,255});
            dt.Rows.Add(new object[]{"1,2-Butadiene","NA",54.0904f,35.95f,1.8676f,.65941f,5.4976f,.25987f,2946.8f,2795.5f,109.75f,104.12f,47.977f,45.515f,.65998f,48.0428f,20626f,54.09044f,.2063f,.1862f,.1855f,.1803f,2597.15f,2595.12f,2595.05f,2594.46f,2593.79f,6,35,135,11,255});
            dt.Rows.Add(new object[]{"1,3-Butadiene","NA",54.0904f,59.44f,1.8676f,.6267f,5.2249f,.27344f,2886.6f,2735.3f,107.51f,101.88f,46.997f,44.536f,.62732f,48.0428f,20205f,54.09044f,.1993f,.1739f,.1731f,.1673f,2544.14f,2542.11f,2542.03f,2541.44f,2540.77f,6,34,134,11,255});
            // The four C6+ rows differ only slightly in their values. This one is the only C6+ row
            // with an abbreviation other than NA, so it supplies the C6 entry in CompAbriviations.
            dt.Rows.Add(new object[]{"C6+ 47/35/17","C6",95.9558f,3.0189f,3.3131f,.67991f,5.6685f,.44621f,5288.7f,4900.6f,196.98f,182.52f,48.557f,44.988f,.68034f,80.439f,20875f,95.95582f,.3849f,.3468f,.3455f,.3355f,4663.17f,4657.69f,4657.49f,4655.88f,4654.08f,14,8,108,14,0});
            dt.Rows.Add(new object[]{"C6+ 50/50/00","NA",93.1886f,3.29f,3.2176f,.67614f,5.6371f,.43619f,5141.1f,4763.0f,191.49f,177.39f,48.594f,45.016f,.67658f,78.0695f,20891f,93.18865f,.3697f,.3335f,.3322f,.3227f,4533.06f,4527.71f,4527.52f,4525.96f,4524.19f,14,9,109,14,1});
            dt.Rows.Add(new object[]{"C6+ GPA 2261-99","NA",93.1887f,3.5158f,3.2176f,.67556f,5.6323f,.43627f,5141.1f,4763.0f,191.49f,177.39f,48.6f,45.02f,.676f,78.0696f,20894f,93.18865f,.3699f,.3336f,.3323f,.3228f,4533.05f,4527.7f,4527.51f,4525.94f,4524.18f,14,10,110,14,2});
            dt.Rows.Add(new object[]{"C6+ 57/28/14","NA",94.1904f,3.3739f,3.2521f,.67704f,5.6446f,.43988f,5194.5f,4812.8f,193.48f,179.25f,48.585f,45.009f,.67747f,78.9274f,20887f,94.19043f,.3753f,.3384f,.3371f,.3274f,4580.16f,4574.76f,4574.56f,4572.98f,4571.2f,14,11,111,14,3});
            dt.Rows.Add(new object[]{"Carbon Monoxide","NA",28.0101f,0.0f,.9671f,.79399f,6.6197f,.11176f,321.24f,321.24f,11.965f,11.965f,10.1f,10.1f,.79393f,12.0107f,4342f,28.0101f,.0258f,.0217f,.0215f,.0203f,282.8f,282.91f,282.91f,282.95f,282.98f,0,15,115,8,255});
            // Carbon Dioxide has zero heating-value columns, as do Air, Argon, Helium, Nitrogen,
            // Oxygen, HCL, Sulfur Dioxide, NO2, NO and N2O, so it adds nothing to any heating
            // value.
            dt.Rows.Add(new object[]{"Carbon Dioxide","CO2",44.0095f,0.0f,1.5195f,.81716f,6.8129f,.17062f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,.82195f,12.0107f,0.0f,44.0095f,.0821f,.0752f,.0749f,.073f,0.0f,0.0f,0.0f,0.0f,0.0f,0,17,117,2,255});
            dt.Rows.Add(new object[]{"CIS-2-Butene","NA",56.1063f,45.9f,1.9372f,.62716f,5.2287f,.28342f,3079.4f,2877.6f,114.69f,107.18f,48.336f,45.168f,.62775f,48.0428f,20780f,56.10632f,.2075f,.187f,.1863f,.181f,2714.88f,2711.94f,2711.83f,2710.97f,2710.0f,8,31,131,11,255});
            dt.Rows.Add(new object[]{"COS","NA",60.0751f,251.8f,2.0742f,1.0181f,8.4879f,.18694f,622.44f,622.44f,23.183f,23.182f,9.1242f,9.1243f,1.0195f,12.0107f,3923.0f,60.0751f,.1211f,.1114f,.111f,.1084f,548.01f,548.14f,548.15f,548.19f,548.23f,0,42,142,255,255});
            dt.Rows.Add(new object[]{"CS2","NA",76.14f,0.0f,2.6298f,0.0f,0.0f,0.0f,1267.0f,1267.0f,46.7f,46.7f,14.5f,14.5f,0.0f,12.0107f,6298.0f,76.1407f,.2182f,.1958f,.1951f,.1894f,1104.05f,1104.32f,1104.33f,1104.4f,1104.49f,0,41,141,255,255});
            dt.Rows.Add(new object[]{"Cyclohexane","NA",84.1595f,3.267f,2.9058f,.78362f,6.5332f,.34024f,4492.1f,4189.7f,167.31f,156.04f,47.006f,43.84f,.78407f,72.0642f,20208f,84.15948f,.2939f,.2686f,.2677f,.261f,3960.68f,3956.02f,3955.85f,3954.49f,3952.96f,12,255,0,14,255});
            dt.Rows.Add(new object[]{"Cyclopentane","NA",70.1329f,9.919f,2.4215f,.75047f,6.2568f,.29606f,3772.3f,3520.1f,140.5f,131.11f,47.37f,44.203f,.75095f,60.0535f,20365f,70.1329f,.2409f,.2221f,.2215f,.2164f,3326.14f,3322.19f,3322.05f,3320.89f,3319.59f,10,255,0,13,255});
            // Diisobutyl, like the three Dimethpenta rows, Triptane, m-Xylene, p-Xylene, Styrene
            // and several others, holds zeros in every ISO column from 18 to 26.
            dt.Rows.Add(new object[]{"Diisobutyl","NA",114.2285f,1.103f,3.944f,.69833f,5.8221f,.51821f,6200.2f,5746.3f,230.92f,214.01f,47.8f,44.299f,.69872f,96.0856f,20550f,114.22852f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,18,255,0,16,255});
            dt.Rows.Add(new object[]{"2,3-Dimethbutan","NA",86.1754f,7.41f,2.9754f,.66599f,5.5525f,.40993f,4756.1f,4403.2f,177.15f,163.99f,48.606f,44.995f,.66642f,72.0642f,20896f,86.17536f,.2836f,.2632f,.2625f,.2569f,4193.68f,4188.61f,4188.43f,4186.94f,4185.28f,14,255,0,25,255});
            dt.Rows.Add(new object[]{"2,2-Dimethpenta","NA",100.2019f,3.493f,3.4597f,.67835f,5.6556f,.46796f,5452.1f,5048.7f,203.06f,188.03f,47.916f,44.37f,.67877f,84.0749f,20600f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            dt.Rows.Add(new object[]{"2,4-Dimethpenta","NA",100.2019f,3.296f,3.4597f,.67726f,5.6465f,.46872f,5458.3f,5054.7f,203.29f,188.26f,47.971f,44.424f,.67768f,84.0749f,20624f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            dt.Rows.Add(new object[]{"3,3-Dimethpenta","NA",100.2019f,2.773f,3.4597f,.69831f,5.822f,.45458f,5456.8f,5053.7f,203.24f,188.2f,47.958f,44.41f,.69874f,84.0749f,20618f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            // Ethane's AGA8 code 3 is shared with Acetylene, Ethyl Alcohol and Ethylene Oxide, so
            // any grouping by that code includes them as well.
            dt.Rows.Add(new object[]{"Ethane","C2",30.069f,800.0f,1.0382f,.35628f,2.9704f,.26737f,1773.8f,1622.7f,66.066f,60.43f,51.951f,47.519f,.35817f,24.0214f,22334f,30.06904f,.0997f,.0919f,.0916f,.0895f,1564.35f,1562.14f,1562.06f,1561.42f,1560.69f,6,1,101,3,255});
            dt.Rows.Add(new object[]{"Ethyl Alcohol","NA",46.0684f,2.31f,1.5906f,.794f,6.6197f,.18381f,1570.2f,1419.3f,58.48f,52.843f,30.015f,27.121f,.7944f,24.0214f,12904f,46.06844f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,6,255,0,3,255});
            dt.Rows.Add(new object[]{"Ethylbenzene","NA",106.165f,.372f,3.6656f,.87163f,7.2669f,.38588f,5234.2f,4982.5f,194.95f,185.55f,43.419f,41.325f,.87203f,96.0856f,18666f,106.165f,.4129f,.3797f,.3785f,.3694f,4613.16f,4609.54f,4609.4f,4608.34f,4607.15f,10,255,0,16,255});
            dt.Rows.Add(new object[]{"Ethylene","NA",28.0532f,0.0f,.9686f,.5682f,4.7372f,.15641f,1603.4f,1502.5f,59.721f,55.96f,50.337f,47.168f,.56815f,24.0214f,21640f,28.05316f,.0868f,.0799f,.0797f,.0778f,1413.55f,1412.12f,1412.07f,1411.65f,1411.18f,4,21,121,26,255});
            dt.Rows.Add(new object[]{"Ethylene Oxide","NA",44.05f,0.0f,1.49f,0.0f,0.0f,0.0f,1459.4f,1410.2f,54.376f,52.543f,44.7f,43.193f,0.0f,24.0214f,12804.0f,44.05256f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,4,36,136,3,255});
            dt.Rows.Add(new object[]{"3-Ethylpentane","NA",100.2019f,2.013f,3.4597f,.7031f,5.8619f,.45149f,5469.1f,5065.7f,203.7f,188.66f,48.066f,44.518f,.70353f,84.0749f,20665f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            dt.Rows.Add(new object[]{"H2S","NA",34.0809f,395.0f,1.1767f,.79886f,6.6602f,.13516f,638.57f,588.15f,23.784f,21.905f,16.501f,15.197f,.8001f,0.0f,7094f,34.08088f,.1006f,.0923f,.092f,.0898f,562.93f,562.38f,562.36f,562.19f,562.01f,2,40,140,6,255});
            dt.Rows.Add(new object[]{"HCL","NA",36.4609f,912.0f,1.2589f,.85911f,7.1625f,.13445f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,.86177f,0.0f,0.0f,36.46094f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0,255,0,255,255});
            // Helium and Hydrogen are the only rows with negative ISO summation factors: -0.01 in
            // columns 18 to 21.
            dt.Rows.Add(new object[]{"Helium","NA",4.0026f,0.0f,.1382f,.12479f,1.0404f,.10161f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,.12478f,0.0f,0.0f,4.002602f,-.01f,-.01f,-.01f,-.01f,.0f,.0f,.0f,.0f,.0f,0,13,113,19,255});
            dt.Rows.Add(new object[]{"Hydrogen","H2",2.0159f,0.0f,.0696f,.070918f,.59126f,.090055f,324.95f,274.53f,12.102f,10.223f,141.95f,119.85f,.07091f,0.0f,61022f,2.01588f,-.01f,-.01f,-.01f,-.01f,286.64f,286.15f,286.13f,285.99f,285.83f,2,12,112,7,255});
            // Hydrogen Cyanid has zero gas, liquid and heating columns, while its ISO columns are
            // filled.
            dt.Rows.Add(new object[]{"Hydrogen Cyanid","NA",27.0253f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,12.0107f,0.0f,27.02534f,.3175f,.2765f,.2751f,.2644f,671.92f,671.67f,671.66f,671.58f,671.5f,1,255,0,255,255});
            // i-Butane and n-Butane both use the abbreviation C4, and i-Pentane and n-Pentane both
            // use C5, so an abbreviation does not identify a single row.
            dt.Rows.Add(new object[]{"i-Butane","C4",58.1222f,72.644f,2.0068f,.56283f,4.6925f,.32716f,3259.4f,3006.9f,121.4f,112.0f,49.388f,45.564f,.56346f,48.0428f,21232f,58.1222f,.1885f,.1722f,.1717f,.1673f,2874.21f,2870.58f,2870.45f,2869.39f,2868.2f,10,3,103,10,255});
            dt.Rows.Add(new object[]{"i-Butene","NA",56.1063f,64.02f,1.9372f,.60064f,5.0077f,.29593f,3068.2f,2866.6f,114.28f,106.76f,48.16f,44.991f,.60126f,48.0428f,20704f,56.10632f,.1966f,.1777f,.177f,.1721f,2704.88f,2702.06f,2701.96f,2701.13f,2700.2f,8,27,127,11,255});
            dt.Rows.Add(new object[]{"i-Pentane","C5",72.1488f,20.474f,2.4911f,.62514f,5.212f,.36562f,4010.2f,3707.6f,149.36f,138.1f,48.95f,45.258f,.62564f,60.0535f,21044f,72.14878f,.2458f,.2251f,.2244f,.2189f,3536.01f,3531.68f,3531.52f,3530.25f,3528.83f,12,5,105,12,255});
            dt.Rows.Add(new object[]{"i-Propylbenzene","NA",120.1916f,.1906f,4.1499f,.8667f,7.2259f,.43934f,5922.4f,5620.0f,220.57f,209.3f,43.393f,41.175f,.8671f,108.0963f,18656.0f,120.19158f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,12,255,0,17,255});
            dt.Rows.Add(new object[]{"i-Octane","NA",114.2285f,1.71f,3.944f,.69635f,5.8056f,.51968f,6201.6f,5747.3f,230.98f,214.06f,47.811f,44.31f,.69674f,96.0856f,20555f,114.22852f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,18,255,0,16,255});
            // Methane is the only row with AGA8 code 0.
            dt.Rows.Add(new object[]{"Methane","C1",16.0425f,5000.0f,.5539f,.3f,2.5f,.16949f,1012.3f,911.5f,37.706f,33.95f,55.575f,50.038f,.3f,12.0107f,23892f,16.04246f,.04886f,.04452f,.04437f,.04317f,892.92f,891.51f,891.46f,891.05f,890.58f,4,0,100,0,255});
            dt.Rows.Add(new object[]{"Methyl Alcohol","NA",32.0419f,4.641f,1.1063f,.79595f,6.636f,.12753f,868.71f,767.87f,32.358f,28.599f,23.878f,21.105f,.7964f,12.0107f,10265.0f,32.04186f,.5806f,.4464f,.4423f,.4117f,766.6f,765.09f,765.03f,764.59f,764.09f,4,34,134,28,255});
            dt.Rows.Add(new object[]{"Methylcyclo C5","NA",84.1595f,4.506f,2.9058f,.75368f,6.2836f,.35376f,4510.7f,4207.7f,168.01f,156.73f,47.202f,44.034f,.75413f,72.0642f,20292f,84.15948f,.2817f,.2612f,.2605f,.2548f,3977.05f,3972.46f,3972.29f,3970.95f,3969.44f,12,255,0,14,255});
            dt.Rows.Add(new object[]{"Methylcyclo C6","NA",98.1861f,1.608f,3.3901f,.77403f,6.4532f,.40187f,5227.9f,4875.3f,194.72f,181.56f,46.891f,43.723f,.77444f,84.0749f,20159f,98.18606f,.3667f,.3317f,.3305f,.3213f,4609.33f,4604.08f,4603.89f,4602.36f,4600.64f,14,255,0,15,255});
            dt.Rows.Add(new object[]{"2-Methylhexane","NA",100.2019f,2.272f,3.4597f,.68328f,5.6966f,.46459f,5463.9f,5060.7f,203.5f,188.47f,48.02f,44.474f,.6837f,84.0749f,20645f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            dt.Rows.Add(new object[]{"3-Methylhexane","NA",100.2019f,2.13f,3.4597f,.69147f,5.7649f,.45908f,5467.3f,5063.7f,203.63f,188.6f,48.051f,44.504f,.69187f,84.0749f,20658f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            dt.Rows.Add(new object[]{"2-Methylpentane","NA",86.1754f,6.772f,2.9754f,.65786f,5.4847f,.41499f,4758.4f,4405.2f,177.23f,164.08f,48.629f,45.02f,.65831f,72.0642f,20906f,86.17536f,.3114f,.2826f,.2816f,.274f,4195.64f,4190.62f,4190.44f,4188.97f,4187.32f,14,255,0,22,255});
            dt.Rows.Add(new object[]{"3-Methylpentane","NA",86.1754f,6.103f,2.9754f,.66914f,5.5787f,.40799f,4761.4f,4408.2f,177.34f,164.19f,48.659f,45.05f,.66959f,72.0642f,20919f,86.17536f,.2997f,.2762f,.2754f,.269f,4198.27f,4193.22f,4193.04f,4191.56f,4189.9f,14,255,0,23,255});
            dt.Rows.Add(new object[]{"m-Xylene","NA",106.165f,.3275f,3.6656f,.86886f,7.2439f,.3871f,5168.7f,4916.3f,192.51f,183.11f,42.875f,40.782f,.86926f,96.0856f,18433f,106.165f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,10,255,0,16,255});
            dt.Rows.Add(new object[]{"n-Butane","C4",58.1222f,51.567f,2.0068f,.5842f,4.8706f,.31518f,3269.8f,3018.0f,121.79f,112.4f,49.546f,45.726f,.58478f,48.0428f,21300f,58.1222f,.2022f,.184f,.1834f,.1785f,2883.35f,2879.76f,2879.63f,2878.58f,2877.4f,10,4,104,11,255});
            dt.Rows.Add(new object[]{"n-Decane","NA",142.2817f,.06148f,4.9126f,.73458f,6.1244f,.61364f,7760.8f,7206.6f,289.06f,268.39f,48.037f,44.602f,.73496f,120.107f,20651f,142.28168f,.6713f,.5991f,.5967f,.5778f,6842.69f,6834.9f,6834.62f,6832.33f,6829.77f,22,50,125,18,255});
            dt.Rows.Add(new object[]{"n-Dodedcane","NA",170.3348f,.00712f,5.8812f,.75348f,6.2819f,.71619f,9258.0f,8602.9f,344.82f,320.39f,47.866f,44.475f,.75383f,144.1284f,20578f,170.33484f,.8567f,.7615f,.7583f,.7335f,8162.43f,8153.24f,8152.91f,8150.21f,8147.19f,26,255,0,18,255});
            dt.Rows.Add(new object[]{"n-Heptane","NA",100.2019f,1.619f,3.4597f,.68823f,5.7379f,.46126f,5515.3f,5111.8f,205.42f,190.39f,48.474f,44.927f,.68864f,84.0749f,20839f,100.20194f,.4076f,.3668f,.3654f,.3547f,4862.88f,4857.18f,4856.98f,4855.31f,4853.43f,16,45,145,15,255});
            dt.Rows.Add(new object[]{"n-Hexane","NA",86.1754f,4.961f,2.9754f,.66406f,5.5364f,.41112f,4766.9f,4414.2f,177.55f,164.39f,48.715f,45.105f,.66452f,72.0642f,20943f,86.17536f,.3319f,.3001f,.299f,.2907f,4203.24f,4198.24f,4198.06f,4196.6f,4194.95f,14,39,139,14,255});
            dt.Rows.Add(new object[]{"n-Nonane","NA",128.2551f,.1809f,4.4283f,.72224f,6.0215f,.56259f,7012.5f,6508.0f,261.19f,242.4f,48.152f,44.689f,.72262f,108.0963f,20701f,128.2551f,.5617f,.503f,.501f,.4856f,6182.92f,6175.82f,6175.56f,6173.48f,6171.15f,20,51,119,17,255});
            dt.Rows.Add(new object[]{"n-Octane","NA",114.2285f,.5349f,3.944f,.70655f,5.8907f,.51217f,6263.5f,5809.4f,233.29f,216.38f,48.29f,44.79f,.70693f,96.0856f,20760f,114.22852f,.4845f,.4346f,.4329f,.4198f,5522.41f,5516.01f,5515.78f,5513.9f,5511.8f,18,52,120,16,255});
            dt.Rows.Add(new object[]{"n-Pentadecane","NA",212.4146f,.00033f,7.3341f,.77218f,6.4378f,.8715f,11503f,10695f,428.43f,398.37f,47.691f,44.344f,.77248f,180.1605f,20503f,212.41458f,1.1176f,.9849f,.9804f,.9459f,10141.65f,10130.23f,10129.82f,10126.52f,10122.82f,32,255,0,18,255});
            dt.Rows.Add(new object[]{"n-Pentane","C5",72.1488f,15.576f,2.4911f,.63071f,5.2584f,.3624f,4018.0f,3715.6f,149.65f,138.4f,49.045f,45.356f,.63119f,60.0535f,21085f,72.14878f,.2586f,.2361f,.2354f,.2295f,3542.91f,3538.6f,3538.45f,3537.19f,3535.77f,12,6,106,13,255});
            dt.Rows.Add(new object[]{"n-Tetradecane","NA",198.388f,.00089f,6.8498f,.76706f,6.3952f,.81935f,10754f,9998.1f,400.56f,372.37f,47.74f,44.381f,.76741f,168.1498f,20524f,198.388f,1.0135f,.894f,.89f,.8589f,9481.71f,9471.12f,9470.73f,9467.63f,9464.15f,30,255,0,18,255});
            dt.Rows.Add(new object[]{"n-Tridecane","NA",184.3614f,.00253f,6.3655f,.7603f,6.3388f,.76817f,10006f,9300.5f,372.68f,346.37f,47.797f,44.423f,.76063f,156.1391f,20548f,184.36142f,.9129f,.8061f,.8026f,.7748f,8821.88f,8811.99f,8811.63f,8808.73f,8805.48f,28,255,0,18,255});
            dt.Rows.Add(new object[]{"n-Undecane","NA",156.3083f,.02114f,5.3969f,.74442f,6.2064f,.66519f,8509.0f,7904.2f,316.93f,294.38f,47.942f,44.531f,.74479f,132.1177f,20610f,156.30826f,.7228f,.6402f,.6374f,.6159f,7502.22f,7493.73f,7493.42f,7490.93f,7488.14f,24,255,0,18,255});
            dt.Rows.Add(new object[]{"Neohexane","NA",86.1754f,9.86f,2.9754f,.65403f,5.4528f,.41742f,4747.3f,4394.1f,176.82f,163.66f,48.515f,44.905f,.6545f,72.0642f,20857f,86.17536f,.253f,.235f,.2344f,.2295f,4185.86f,4180.83f,4180.65f,4179.17f,4177.52f,14,255,0,24,255});
            dt.Rows.Add(new object[]{"Neopentane","NA",72.1488f,36.71f,2.4911f,.5953f,4.9631f,.38395f,3994.0f,3691.5f,148.76f,137.49f,48.753f,45.058f,.59585f,60.0535f,20959f,72.14878f,.2245f,.204f,.2033f,.1979f,3521.75f,3517.44f,3517.28f,3516.02f,3514.61f,12,7,107,12,255});
            dt.Rows.Add(new object[]{"Nitrogen","N2",28.0134f,0.0f,.9672f,.80687f,6.7271f,.10999f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,.8068f,0.0f,0.0f,28.0134f,.0214f,.017f,.0169f,.0156f,.0f,.0f,.0f,.0f,.0f,0,14,114,1,255});
            // NO2, NO and N2O have only their molar-mass columns filled. In a calculation they add
            // to molar mass but nothing to any heating value, gas gravity or GPM.
            dt.Rows.Add(new object[]{"NO2","NA",46.0055f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,46.0055f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0,19,0,255,255});
            dt.Rows.Add(new object[]{"NO","NA",30.01f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,30.0061f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0,20,0,255,255});
            dt.Rows.Add(new object[]{"N2O","NA",44.0128f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,44.0128f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0,18,118,255,255});
            dt.Rows.Add(new object[]{"o-Xylene","NA",106.165f,.2658f,3.6656f,.88484f,7.3771f,.38011f,5221.8f,4969.5f,194.49f,185.09f,43.316f,41.223f,.88523f,96.0856f,18622f,106.165f,.4852f,.4411f,.4396f,.4277f,4602.18f,4598.64f,4598.52f,4597.48f,4596.31f,10,255,0,16,255});
            dt.Rows.Add(new object[]{"Oxygen","NA",31.9988f,0.0f,1.1048f,1.1423f,9.5238f,.08874f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,1.1422f,0.0f,0.0f,31.9988f,.0311f,.0276f,.0275f,.0265f,0.0f,0.0f,0.0f,0.0f,0.0f,0,16,116,9,255});
            dt.Rows.Add(new object[]{"1-Pentene","NA",70.1329f,19.12f,2.4215f,.64631f,5.3884f,.34378f,3835.5f,3583.3f,142.85f,133.46f,48.162f,44.995f,.64685f,60.0535f,20705f,70.1329f,.2622f,.2297f,.2287f,.2208f,3381.32f,3377.76f,3377.63f,3376.59f,3375.42f,10,37,137,13,255});
            // Propane's AGA8 code 4 is shared by Propadiene and Propyne.
            dt.Rows.Add(new object[]{"Propane","C3",44.0956f,188.62f,1.5225f,.50719f,4.2285f,.27543f,2521.9f,2320.4f,93.934f,86.42f,50.369f,46.34f,.50796f,36.0321f,21654f,44.09562f,.1465f,.1344f,.134f,.1308f,2224.03f,2221.1f,2220.99f,2220.13f,2219.17f,8,2,102,4,255});
            dt.Rows.Add(new object[]{"Propadiene","NA",40.0639f,160.6f,1.3833f,.59528f,4.9629f,.21322f,2207.4f,2106.9f,82.215f,78.457f,48.522f,46.304f,.59604f,36.0321f,20860f,40.06386f,.1417f,.1313f,.131f,.1282f,1945.26f,1943.97f,1943.92f,1943.54f,1943.11f,4,24,124,4,255});
            dt.Rows.Add(new object[]{"Propylene","NA",42.0797f,227.3f,1.4529f,.5226f,4.3571f,.25509f,2338.4f,2187.0f,87.097f,81.46f,48.941f,45.772f,.52346f,36.0321f,21040f,42.07974f,.1381f,.1267f,.1263f,.1232f,2061.57f,2059.43f,2059.35f,2058.73f,2058.02f,6,23,123,27,255});
            dt.Rows.Add(new object[]{"Propyne","NA",40.0639f,120.4f,1.3833f,.62733f,5.2302f,.20232f,2246.2f,2246.2f,83.69f,83.69f,49.39f,49.39f,.62818f,36.0321f,20810f,40.06386f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,4,25,0,4,255});
            dt.Rows.Add(new object[]{"p-Xylene","NA",106.165f,.3434f,3.6656f,.86577f,7.2181f,.38848f,5169.8f,4917.4f,192.55f,183.15f,42.884f,40.791f,.86617f,96.0856f,18437f,106.165f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,10,255,0,16,255});
            dt.Rows.Add(new object[]{"Sulfur Dioxide","NA",64.0638f,85.53f,2.212f,1.3952f,11.632f,.14547f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,1.3966f,0.0f,0.0f,64.0638f,.1579f,.1406f,.14f,.1356f,0.0f,0.0f,0.0f,0.0f,0.0f,0,43,143,29,255});
            dt.Rows.Add(new object[]{"Styrene","NA",104.1491f,.2497f,3.596f,.9113f,7.5977f,.36207f,4990.9f,4789.1f,185.88f,178.37f,42.201f,40.495f,.91176f,96.0856f,18143f,104.14912f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,8,255,0,16,255});
            dt.Rows.Add(new object[]{"Toluene","NA",92.1384f,1.033f,3.1813f,.87188f,7.269f,.3348f,4485.1f,4282.9f,167.05f,159.53f,42.868f,40.939f,.87232f,84.0749f,18430f,92.13842f,.3726f,.3359f,.3347f,.3251f,3952.77f,3949.83f,3949.72f,3948.86f,3947.89f,8,255,0,15,255});
            dt.Rows.Add(new object[]{"Trans-2-Butene","NA",56.1063f,49.9f,1.9372f,.6103f,5.0882f,.29124f,3075.2f,2873.6f,114.54f,107.02f,48.27f,45.101f,.61089f,48.0428f,20752f,56.10632f,.2072f,.1868f,.1862f,.1809f,2711.09f,2708.26f,2708.16f,2707.33f,2706.4f,8,30,130,11,255});
            dt.Rows.Add(new object[]{"Triptane","NA",100.2019f,3.379f,3.4597f,.69454f,5.7905f,.45705f,5456.0f,5052.7f,203.21f,188.17f,47.951f,44.403f,.69495f,84.0749f,20615f,100.20194f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,0.0f,16,255,0,15,255});
            // Water is the last row, but GPAResults finds water by AGA8 code, not by this
            // position. Its net heating columns are zero while its gross ones are not.
            dt.Rows.Add(new object[]{"Water","H2O",18.0153f,.9505f,.62202f,1f,8.3372f,.057073f,50.426f,0.0f,1.879f,0.0f,2.4662f,0.0f,1f,0.0f,1059.8f,18.01528f,.3093f,.2562f,.2546f,.2419f,45.064f,44.431f,44.408f,44.222f,44.013f,2,44,144,5,255});
            return dt;
        }
 
        /// <summary>
        /// Upper bound checked by DatatableRecord.TableIndex; valid indices run from 0 to
        /// MaxTableItems - 1.
        /// </summary>
        public static int MaxTableItems { get { return dt.Rows.Count; }}

        public static string[] Names
        {
            get
            {
                // Built once from the Name column and then returned as the same array on every
                // read. DatatableRecord's name lookup searches this array, so writing into it
                // changes what names resolve to.
                if (names == null)
                {
                    names = new string[dt.Rows.Count];
                    // Position i in the array is row i, which lets the name lookup hand its loop
                    // index straight to the row-copy overload.
                    for (int i = 0; i < dt.Rows.Count; i++) names[i] = dt.Rows[i][(int)Field.Name].ToString();
                }
                return names;
            }
        }

        public static string[] CompAbriviations
        {
            get
            {
                // Built the same way from column 1. Entries repeat (NA, C4, C5), so a position
                // found by searching this array is only the first of possibly several rows.
                if (compAbriviations == null)
                {
                    compAbriviations = new string[dt.Rows.Count];
                    for (int i = 0; i < dt.Rows.Count; i++) compAbriviations[i] = dt.Rows[i][(int)Field.CompAbriviation].ToString();
                }
                return compAbriviations;
            }
        }
        /// <summary>
        /// Maps an ISO reference temperature option to a fixed value. 15 °C and 15.55 °C share
        /// 0.9832, and any option not listed yields 0.
        /// </summary>
        static float _getSaturatedConc(edbISOTemperatureOptions tc)
        {
            switch (tc)
            {
                case edbISOTemperatureOptions.TCode_0C: return 0.9940f; //special case
                case edbISOTemperatureOptions.TCode_15C: return 0.98320f;
                case edbISOTemperatureOptions.TCode_15_55C: return .98320f; //special case
                case edbISOTemperatureOptions.TCode_20C: return 0.9769f;
                case edbISOTemperatureOptions.TCode_25C: return 0.96870f;
                default: return 0;
            }
        }

    }
}
