
/*
 * Extends the calculation module contract with a secondary variable key, four unary operators for
 * each of two values (VA1 and VA2), a binary operator joining them, a unary block type, a wait
 * trigger and five float parameters.
 */
namespace Mibedor.Devices.Hardware.ClassD
{
	interface ICalculationModuleC : ICalculationModule
	{
	
		IVariableAttribute SecondaryKey { get; set; }

		edbCalculatorUnaryOperator VA1Unary1 { get; set; }
		edbCalculatorUnaryOperator VA1Unary2 { get; set; }
		edbCalculatorUnaryOperator VA1Unary3 { get; set; }
		edbCalculatorUnaryOperator VA1Unary4 { get; set; }
	
		edbCalculatorUnaryComplex UnaryBlockType { get; set; }

		edbCalculatorBinaryOperator Binary { get; set; }
	
		edbCalculatorUnaryOperator VA2Unary1 { get; set; }
		edbCalculatorUnaryOperator VA2Unary2 { get; set; }
		edbCalculatorUnaryOperator VA2Unary3 { get; set; }
		edbCalculatorUnaryOperator VA2Unary4 { get; set; }

		DeviceEvents.TrapAndInterval WaitFor { get; set; }
		float Param1 { get; set; }
		float Param2 { get; set; }
		float Param3 { get; set; }
		float Param4 { get; set; }
		float Param5 { get; set; }
		
		/// <summary>
		/// Array forms of each value's unary operators, declared get-only so callers can read but
		/// not replace them.
		/// </summary>
		edbCalculatorUnaryOperator[] Va1Proc 
		{ 
			get;
		}
		
		edbCalculatorUnaryOperator[] Va2Proc 
		{ 
			get;
		}
	}
}
