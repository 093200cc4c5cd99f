// SheetHost: a plain stand-in for Excel, the host that can't be had here. It loads the add-in,
// evaluates one call a line from standard input and prints what comes back:
//   =addBig("123","456")                         a worksheet function, by name and argument count
//   =BigIntExcel.BigIntegerCom.addBig("1","2")   a macro: ProgId, then method
using System.Globalization;
using System.Reflection;
using ExcelDna.ComInterop;
using ExcelDna.Integration;

Assembly addIn = typeof(BigIntExcel.XlFunctions).Assembly;
IExcelAddIn excelAddIn = (IExcelAddIn)Activator.CreateInstance(
    addIn.GetTypes().First(t => typeof(IExcelAddIn).IsAssignableFrom(t)), nonPublic: true)!;
excelAddIn.AutoOpen();

string? line;
while ((line = Console.ReadLine()) != null)
{
    if (line.Trim() == "")
        continue;
    try
    {
        Print(Evaluate(line.Trim()));
    }
    catch (Exception e)
    {
        while (e is TargetInvocationException && e.InnerException != null)
            e = e.InnerException;
        Console.WriteLine("#VALUE! " + e.Message);
    }
}
excelAddIn.AutoClose();

object? Evaluate(string formula)
{
    int open = formula.IndexOf('(');
    if (!formula.StartsWith('=') || open < 0 || !formula.EndsWith(')'))
        throw new FormatException("Not a call: " + formula);
    string name = formula[1..open].Trim();
    List<object?> args = Split(formula[(open + 1)..^1], ',').Select(Parse).ToList();
    if (args.Count == 1 && args[0] == null)
        args.Clear();

    object? target = null;
    IEnumerable<MethodInfo> methods;
    int dot = name.LastIndexOf('.');
    if (dot < 0)
        methods = addIn.GetExportedTypes().SelectMany(t => t.GetMethods())
            .Where(m => m.GetCustomAttribute<ExcelFunctionAttribute>() is { ExplicitRegistration: false });
    else
    {
        target = ComServer.CreateInstance(name[..dot]);
        methods = target.GetType().GetMethods();
        name = name[(dot + 1)..];
    }
    // Excel passes an argument that is left out at the end as missing.
    MethodInfo method = methods
        .Where(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length >= args.Count)
        .OrderBy(m => m.GetParameters().Length).FirstOrDefault()
        ?? throw new MissingMethodException("No " + name + " takes " + args.Count + " arguments.");
    object?[] values = method.GetParameters()
        .Select((p, i) => ToParameter(i < args.Count ? args[i] : null, p.ParameterType)).ToArray();
    return method.Invoke(target, values);
}

// An omitted argument arrives as "" for text, 0 or FALSE for numbers and flags, and ExcelMissing
// for object; a single value where an array is taken arrives as a 1-by-1 array.
object? ToParameter(object? value, Type type)
{
    if (value == null)
        return type == typeof(string) ? "" : type == typeof(object) ? new ExcelMissing()
            : type.IsValueType ? Activator.CreateInstance(type) : null;
    if (type == typeof(object) || type.IsInstanceOfType(value))
        return value;
    if (type == typeof(object[,]))
        return new object[,] { { value } };

    return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
}

// A value as Excel reads it: "text", TRUE or FALSE, a number, {a,b;c,d}, or nothing when omitted.
object? Parse(string text)
{
    text = text.Trim();
    if (text == "")
        return null;
    if (text.StartsWith('"') && text.EndsWith('"') && text.Length > 1)
        return text[1..^1].Replace("\"\"", "\"");
    if (text.StartsWith('{') && text.EndsWith('}'))
    {
        List<List<string>> rows = Split(text[1..^1], ';').Select(r => Split(r, ',')).ToList();
        object?[,] array = new object?[rows.Count, rows.Max(r => r.Count)];
        for (int r = 0; r < rows.Count; r++)
            for (int c = 0; c < rows[r].Count; c++)
                array[r, c] = Parse(rows[r][c]);
        return array;
    }
    if (bool.TryParse(text, out bool flag))
        return flag;

    return double.Parse(text, CultureInfo.InvariantCulture);
}

// Splits at separators that are outside quotes and braces.
List<string> Split(string text, char separator)
{
    List<string> parts = new();
    int depth = 0, start = 0;
    bool quoted = false;
    for (int i = 0; i < text.Length; i++)
    {
        char c = text[i];
        if (c == '"')
            quoted = !quoted;
        else if (!quoted && c == '{')
            depth++;
        else if (!quoted && c == '}')
            depth--;
        else if (!quoted && depth == 0 && c == separator)
        {
            parts.Add(text[start..i]);
            start = i + 1;
        }
    }
    parts.Add(text[start..]);
    return parts;
}

// Prints a value on one line and an array a row a line, its cells separated by tabs.
void Print(object? result)
{
    if (result is object[,] table)
        for (int r = 0; r < table.GetLength(0); r++)
            Console.WriteLine(string.Join("\t", Enumerable.Range(0, table.GetLength(1)).Select(c => Cell(table[r, c]))));
    else if (result is Array row)
        Console.WriteLine(string.Join("\t", row.Cast<object?>().Select(Cell)));
    else
        Console.WriteLine(Cell(result));
}

string Cell(object? value) => value switch
{
    null => "",
    bool b => b ? "TRUE" : "FALSE",
    IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
    _ => value.ToString() ?? ""
};
