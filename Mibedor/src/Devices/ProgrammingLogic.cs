namespace Mibedor.Devices
{
    /// <summary>
    /// Lookup of input rules and labels per logic or math block, indexed by the numeric value of
    /// edbLogicType.
    /// </summary>
    internal sealed class ProgrammingLogic
    {
        /// <summary>
        /// True when the block takes boolean inputs rather than numeric values.
        /// </summary>
        static public bool GetInputType(edbLogicType lType)
        {
            // The enum value is the array index, so enum order must match the table order below; a
            // value outside 0 to the last entry throws IndexOutOfRangeException.
            return gateSettings[ (int) lType ].InputsAreBoolean;
        }
        /// <summary>
        /// A result of -1 means no upper bound on leads.
        /// </summary>
        static public int  GateMaxiumLeads(edbLogicType lType)
        {
            return gateSettings[(int) lType].MaxLeads;
        }
        static public int GateMinimumLeads(edbLogicType lType)
        {
            return gateSettings[(int)lType].MinLeads;
        }
        static public string GateSymbolText(edbLogicType lType)
        {
            return  gateSettings[(int) lType].SymbolText;
        }

        private struct GateSettings
        {
            public bool     InputsAreBoolean;
            public int  MaxLeads;
            public int  MinLeads;
            public string   SymbolText;

            // constructor
            public GateSettings( bool inputsAreBoolean, int gMin, int gMax, string txt )
            {
                InputsAreBoolean    = inputsAreBoolean;
                MinLeads            = gMin;
                MaxLeads            = gMax;
                SymbolText          = txt;
            }    
        }

        /// <summary>
        /// Order must track edbLogicType. Comparisons take exactly two numeric leads, AND to XNOR
        /// take two or more boolean leads, NOT takes one, single-input math takes one, add to
        /// divide take two or more, and power takes exactly two. The line takes 3, the polynomial
        /// and PID take 6. Invalid and the entries after it allow 0 leads and have an empty label.
        /// </summary>
        private static GateSettings[] gateSettings = new GateSettings[] {
            new GateSettings( false, 2,  2,  "a=b" 	),
            new GateSettings( false, 2,  2,  "a≠b" 	),
            new GateSettings( false, 2,  2,  "a>b" 	),
            new GateSettings( false, 2,  2,  "a≥b" 	),
            new GateSettings( false, 2,  2,  "a≤b" 	),
            new GateSettings( false, 2,  2,  "a<b" 	),
            
            new GateSettings(  true, 2, -1,  "AND" 	),
            new GateSettings(  true, 2, -1,  "NAND"	),
            new GateSettings(  true, 2, -1,  "OR" 	),
            new GateSettings(  true, 2, -1,  "NOR" 	),
            new GateSettings(  true, 2, -1,  "XOR" 	),
            new GateSettings(  true, 2, -1,  "XNOR"	),
            new GateSettings(  true, 1,  1,  "NOT" 	),

            new GateSettings( false, 1,  1, "Log10" 		),//Log10      
            new GateSettings( false, 1,  1, "Ln"            ),//Ln          
            new GateSettings( false, 1,  1, "√"	        ),//Square Root 
            new GateSettings( false, 1,  1, "1/x"	        ),//Reciprocal  
            new GateSettings( false, 1,  1, "Abs" 	 	    ),//Abs         
            new GateSettings( false, 1,  1, "Asin(θ)" 	    ),//Asin        
            new GateSettings( false, 1,  1, "Acos(θ)" 	    ),//Acos        
            new GateSettings( false, 1,  1, "Atan(θ)" 	    ),//Atan        
            new GateSettings( false, 1,  1, "Sin(θ)" 	    ),//Sin         
            new GateSettings( false, 1,  1, "Cos(θ)" 	    ),//Cos         
            new GateSettings( false, 1,  1, "Tan(θ)" 	    ),//Tan         
            new GateSettings( false, 1,  1, "Rad" 	        ),//Rad         
            new GateSettings( false, 1,  1, "Deg" 	        ),//Deg         
            new GateSettings( false, 1,  1,  "±" 	    	),//+/-         
            new GateSettings( false, 1,  1,  "x*∏" 	 	    ),
            new GateSettings( false, 1,  1,  "x/∏" 	 	    ),

            new GateSettings( false, 2, -1,    "+(∑)" 	    ),//add      
            new GateSettings( false, 2, -1,    "-(Δ)" 	    ),//dif      
            new GateSettings( false, 2, -1,    "X" 	    	),//mult     
            new GateSettings( false, 2, -1,    "/" 	    	),//divide   
            new GateSettings( false, 2,  2,    "xʸ" 	        ),//Power    
           
        new GateSettings( false, 3,  3, "y=mx+b"),	
        new GateSettings( false, 6,  6, "y=k+ax+bx2+cx3+dx4"),
        new GateSettings( false, 6,  6, "PID"	            ),
            new GateSettings( true,  0,  0, string.Empty ),
            // Edge, LowPassFilter and Type2_2, the class F function blocks: no label and no lead limits.
            new GateSettings( true,  0,  0, string.Empty ),
            new GateSettings( true,  0,  0, string.Empty ),
            new GateSettings( true,  0,  0, string.Empty )
            };
    }
}
