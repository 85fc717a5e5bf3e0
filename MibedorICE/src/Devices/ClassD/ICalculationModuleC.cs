/*
 * Declares a class D calculator block that combines ICalculationModule, IDeviceObject and
 * IDeviceMorph. It has four unary operator slots for each of VA1 and VA2, one binary operator, a
 * unary block type, five float parameters, and a WaitFor setting of type TrapAndInterval.
 */
using Mibedor.ICE.Types;
using Mibedor.ICE.Types.Classes.DeviceEvents;
using Mibedor.ICE.Types.Native;
using Mibedor.ICE.Types.Interfaces;
using Mibedor.ICE.Types.Classes.Geometrics;

namespace Mibedor.ICE.Devices.ClassD {
    interface ICalculationModuleC : ICalculationModule, IDeviceObject, IDeviceMorph {
        IVariableAttribute SecondaryKey { get; set; }
        edbCalculatorUnaryOperator VA1Unary1 { get; set; }
        edbCalculatorUnaryOperator VA1Unary2 { get; set; }
        edbCalculatorUnaryOperator VA1Unary3 { get; set; }
        edbCalculatorUnaryOperator VA1Unary4 { get; set; }
        /// <summary>
        /// Takes Linear, Polynomial, PID or None from edbCalculatorUnaryComplex.
        /// </summary>
        edbCalculatorUnaryComplex UnaryBlockType { get; set; }
        edbCalculatorBinaryOperator Binary { get; set; }
        edbCalculatorUnaryOperator VA2Unary1 { get; set; }
        edbCalculatorUnaryOperator VA2Unary2 { get; set; }
        edbCalculatorUnaryOperator VA2Unary3 { get; set; }
        edbCalculatorUnaryOperator VA2Unary4 { get; set; }

        float Param1 { get; set; }
        float Param2 { get; set; }
        float Param3 { get; set; }
        float Param4 { get; set; }
        float Param5 { get; set; }

        /// <summary>
        /// Only getters are declared, so callers cannot replace these arrays through this
        /// interface.
        /// </summary>
        edbCalculatorUnaryOperator[] Va1Proc { get; }
        edbCalculatorUnaryOperator[] Va2Proc { get; }

        TrapAndInterval WaitFor { get; set; }
    }
}
