/*
 * Loads the add-in's entry class by reflection, then checks that AutoOpen exposes exactly the
 * listed ProgIds through ComServer and that AutoClose withdraws them. The second test calls each
 * automation object late-bound, as a macro would, and expects the same results as the direct
 * function calls in the other test classes.
 */
using System;
using System.Runtime.InteropServices;
using BigIntExcel;
using ExcelDna.ComInterop;
using ExcelDna.Integration;
using Xunit;

// Both tests open and close the add-in, so they share one class and never run at once.
public class AddInTests
{
    /// <summary>
    /// The class is looked up by its name as text, and `true` lets Activator use a non-public
    /// constructor; if the name stops matching, GetType yields null and the load fails.
    /// </summary>
    private static IExcelAddIn Load() =>
        (IExcelAddIn)Activator.CreateInstance(typeof(XlFunctions).Assembly.GetType("BigIntExcel.ExcelAddin"), true);

    [Fact]
    public void AutoOpenRegistersTheAutomationClassesAndAutoCloseRemovesThem()
    {
        IExcelAddIn addIn = Load();
        addIn.AutoOpen();
        // Each ProgId must create an object whose runtime type has exactly that full name, so
        // ProgIds and class names have to stay in step.
        foreach (string progId in new[] { "BigIntExcel.BigIntegerCom", "BigIntExcel.NumberTheoryAnalysis",
            "BigIntExcel.BinarySequenceAnalysis", "BigIntExcel.NumberTheorySupport", "BigIntExcel.SupportMethods" })
            Assert.Equal(progId, ComServer.CreateInstance(progId).GetType().FullName);
        // XlFunctions holds the worksheet functions and is not registered as an automation class.
        Assert.Throws<COMException>(() => ComServer.CreateInstance("BigIntExcel.XlFunctions"));
        addIn.AutoClose();
        // After AutoClose even a class that was creatable a moment ago is refused.
        Assert.Throws<COMException>(() => ComServer.CreateInstance("BigIntExcel.BigIntegerCom"));
    }

    [Fact]
    public void MacrosCallTheAutomationClassesByProgId()
    {
        IExcelAddIn addIn = Load();
        addIn.AutoOpen();
        // AutoClose sits in finally so that a failed assertion cannot leave the registrations
        // behind for the other test.
        try
        {
            dynamic big = ComServer.CreateInstance("BigIntExcel.BigIntegerCom");
            Assert.Equal("123456789012345678901234567891", (object)big.addBig("123456789012345678901234567890", "1"));
            // 37 is binary 100101, so the set bits come back highest first, as longs: 5, 2, 0.
            Assert.Equal(new object[] { 5L, 2L, 0L }, (object[])big.bitsSet("37"));
            dynamic analysis = ComServer.CreateInstance("BigIntExcel.NumberTheoryAnalysis");
            Assert.Equal(new object[,] { { "1009", 1 }, { "1013", 1 } }, (object[,])analysis.Factor("1022117"));
            dynamic sequences = ComServer.CreateInstance("BigIntExcel.BinarySequenceAnalysis");
            Assert.Equal(new object[] { "7", "17" }, (object[])sequences.pMod_Bases("1", "5", 2L, "0"));
            dynamic support = ComServer.CreateInstance("BigIntExcel.NumberTheorySupport");
            // Feeding Arr its own output twice gives a 2x2 array whose last cell is null.
            Assert.Equal(new object[,] { { 1, 1 }, { 2L, null } }, (object[,])support.Arr(support.Arr(support.InitArr())));
            Assert.Equal(new object[,] { { "1", "2", "3" }, { "1", "2", "3+" } }, (object[,])support.Matrix(3L));
            Assert.Equal(new object[,] { { 1, null }, { 1, 1 } }, (object[,])support.PyramidPairing(2L));
            Assert.Equal(new object[,] { { "1", "1" }, { "2", "1" } }, (object[,])support.ArrSort(new object[,] { { "2", "1" }, { "1", "1" } }));
            dynamic methods = ComServer.CreateInstance("BigIntExcel.SupportMethods");
            // Passing `true` makes String2Array return a 2-D array, which Array2String turns back
            // into the same text.
            Assert.Equal("{5,6}", (string)methods.Array2String(methods.String2Array("{5,6}", true)));
        }
        finally
        {
            addIn.AutoClose();
        }
    }
}
