using System.Data;

namespace BelteDex.JamLogic.PythonWorkflowsUI;

/// <summary>
/// The table a simulation fills: one row per step, one column per field set during the run
/// (time, error, variables, traces, actions), added the first time the field is set.
/// </summary>
public class SimulationResults
{
    private readonly DataTable _table = new();
    private DataRow _currentRow;

    public DataTable Value => _table;

    public void NewRow()
    {
        _currentRow = _table.NewRow();
        _table.Rows.Add(_currentRow);
    }

    /// <summary>
    /// Sets the field in the current row; before any row a first one is opened.
    /// </summary>
    public void SetField(string name, object value)
    {
        lock (_table)
        {
            if (_currentRow == null)
            {
                NewRow();
            }

            if (!_table.Columns.Contains(name))
            {
                _table.Columns.Add(name, typeof(object));
            }

            _currentRow[name] = value ?? DBNull.Value;
        }
    }

    /// <summary>
    /// Adds a line to the text of the field in the current row.
    /// </summary>
    public void AppendField(string name, string line)
    {
        lock (_table)
        {
            var current = _currentRow != null && _table.Columns.Contains(name) ? _currentRow[name] as string : null;
            SetField(name, current == null ? line : current + Environment.NewLine + line);
        }
    }
}
