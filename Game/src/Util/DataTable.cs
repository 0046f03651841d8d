using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Assets.Project.Script.Util
{
	/// <summary>
	/// A static-data table in text: tab-separated, the first line the column names, then one row per
	/// line. Blank lines are skipped.
	/// </summary>
	public class DataTable
	{
		private string[] m_Columns;
		private List<string[]> m_Rows = new List<string[]>();

		public DataTable(string inText)
		{
			string[] _lines = inText.Replace("\r", string.Empty).Split('\n');

			m_Columns = _lines[0].Split('\t');
			for (int i = 1; i < _lines.Length; i++)
			{
				if (_lines[i].Trim() != string.Empty)
					m_Rows.Add(_lines[i].Split('\t'));
			}
		}

		/// <summary>
		/// One T per row. Each cell fills T's public field of the column's name, converted to the
		/// field's type ("1.5" for a float is read the same in every culture). A column T has no
		/// field for is skipped; an empty cell, or a column the table lacks, leaves the field as T
		/// sets it.
		/// </summary>
		public T[] CreateDataObjectByTable<T>() where T : new()
		{
			FieldInfo[] _fields = new FieldInfo[m_Columns.Length];
			for (int c = 0; c < m_Columns.Length; c++)
				_fields[c] = typeof(T).GetField(m_Columns[c].Trim(), BindingFlags.Public | BindingFlags.Instance);

			T[] _data = new T[m_Rows.Count];
			for (int r = 0; r < m_Rows.Count; r++)
			{
				T _o = new T();
				for (int c = 0; c < _fields.Length && c < m_Rows[r].Length; c++)
				{
					string _cell = m_Rows[r][c].Trim();
					if (_fields[c] != null && _cell != string.Empty)
						_fields[c].SetValue(_o, Convert.ChangeType(_cell, _fields[c].FieldType, CultureInfo.InvariantCulture));
				}
				_data[r] = _o;
			}
			return _data;
		}
	}
}
