using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Globalization;

namespace EvviMex.DB
{
    /// <summary>
    /// This class builds a complete SQL select statement from given information. For example: SELECT * FROM tablename WHERE ....
    /// Can only be used with Access (because of [] wrapping)
    /// </summary>
    public class DBSqlBuilder
    {
        private const string LB = "[";
        private const string RB = "]";
        private StringBuilder _sb;
        private List<String> _fields;
        private List<String> _alias;
        private List<String> _filters;
        private List<String> _specialFilters;
        private string _tableName;
        private DataTable _schemaDataTable = null;
        private int _selectTopX;

        private DBType _dbType = DBType.Access;


        // empirisch: special input for a where like filter statement
        private const string UserInput_IsNull = "isnull";
        private const string UserInput_IsNotNull = "isnotnull";

        private int _colSimpleDataType = -1;

        private string _wildCardAsterix = "%";  // different DBs have different (internal storages of the) wildcard symbols



        /// <summary>
        /// Public constructor of this class. Starts with an empty SQL statement.
        /// </summary>
        public DBSqlBuilder()
        {
            _sb = new StringBuilder(2000);
        }

        /// <summary>
        /// Public constructor of this class. A initial SQL statement can be set (e.g. first example in the test form). 
        /// </summary>
        public DBSqlBuilder(String initialSQL)
        {
            _sb = new StringBuilder(initialSQL, 2000);
        }

        public DBType DatabaseType
        {
            get { return _dbType; }
            set { _dbType = value; }
        }

        /// <summary>
        /// Can be used if there is a scheme already in an datatable
        /// </summary>
        public DataTable SchemaDataTable
        {
            get { return _schemaDataTable; }
            set 
            {
                _schemaDataTable = value;
                UpdateInfosFromSchemaTable();
            }
        }

        /// <summary>
        /// Set or get the field names. The order of field names defines the logical order of fields. This also affects ORDER BY.
        /// </summary>
        public List<String> Fields
        {
            get { return _fields; }
            set { _fields = value; }
        }

        /// <summary>
        /// Set or get the field aliases. They can be all set, but dont have to be. They can also be the same as the field name.
        /// </summary>
        public List<String> Alias
        {
            get { return _alias; }
            set { _alias = value; }
        }

        /// <summary>
        /// Set or get the filters in the where part.
        /// Filter can have >= <= = <> or simple comparison like "abc" which collates to "abc%".
        /// A filter entry can be empty. Then no filter for this field will be used.
        /// </summary>
        public List<String> Filters
        {
            get { return _filters; }
            set { _filters = value; }
        }

        /// <summary>
        /// set or alter  sql statements which are seen as additional WHERE statement
        /// </summary>
        public List<String> SpecialFilters
        {
            get { return _specialFilters; }
            set { _specialFilters = value; }
        }

        /// <summary>
        /// Set or get the table from where to select the records.
        /// </summary>
        public String TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// If this is higher than 0 the select statement will be only performed using 'SELECT top n '.
        /// For example for testing purposes.
        /// </summary>
        public int SelectTopX
        {
            get { return _selectTopX; }
            set { _selectTopX = value; }
        }

        /// <summary>
        /// Clears the SQL statement. Does not clear table, fields or filters, etc.
        /// </summary>
        public void Clear()
        {
            Clear(false);
        }

        /// <summary>
        /// Clears the SQL statement. 
        /// The parameter 'fullReset' also resets table, field, filter, etc.
        /// </summary>
        public void Clear(bool fullReset)
        {
            _sb = new StringBuilder(2000);

            if (fullReset)
            {
                _tableName = string.Empty;
                _selectTopX = 0;
                _fields = null;
                _alias = null;
                _filters = null;
                _specialFilters = null;
                _schemaDataTable = null;
                _colSimpleDataType = -1;
            }
        }


        // SELECT [f1], [f2], ...
        public void AddSELECT()
        {
            if (_fields == null) 
            {
                _sb.Append("SELECT * ");
                return;
            }

            if (_fields.Count == 0)
            {
                _sb.Append("SELECT * ");
                return;
            }

            bool hasAlias = false;
            if ((_alias != null) && (_alias.Count >= _fields.Count))
            {
                hasAlias = true;
            }

            for (int i = 0; i < _fields.Count; i++)
            {
                if (i == 0) 
                {
                    _sb.Append("SELECT ");
                    if (_selectTopX > 0)
                    {
                        _sb.Append("TOP ");
                        _sb.Append(_selectTopX);
                        _sb.Append(" ");                        
                    }
                }
                else _sb.Append(", ");

                _sb.Append(packFieldName(_fields[i]));

                if (    (hasAlias)
                    && (!_fields[i].Equals(_alias[i],StringComparison.CurrentCultureIgnoreCase))  )
                {
                    _sb.Append(" AS ");
                    _sb.Append(packAliasName(_alias[i]));
                }
            }
        }

        public string AddINSERTWithParameters()
        {
            _sb.Append("INSERT INTO ");
            _sb.Append(packTableName(_tableName));

            _sb.Append(" (");
            // The names of the columns in the DataTable not the DataTableName!?. If SourceColumn agrees with the name in the DataTable, no ColumnMappings will be required. If another name is specified, ColumnMappings must be used. 
            for (int i = 0; i < _fields.Count; i++)
            {
                _sb.Append(packFieldName(_fields[i]));
                _sb.Append(",");
            }

            _sb.Remove(_sb.Length - 1, 1);
            _sb.Append(") VALUES (");

            
            for (int i = 0; i < _fields.Count; i++)
            {
                switch (_dbType)
                {
                    case DBType.Access:
                    case DBType.Excel:
                    case DBType.Salesforce:
                        _sb.Append("?,");
                        break;
                    case DBType.SQLServer:
                    case DBType.SQLCe:
                        _sb.Append("@para" + (i).ToString() + ",");
                        break;
                    case DBType.Oracle:
                        _sb.Append(":para" + (i).ToString() + ",");
                        break;
                    default:
                        _sb.Append("?,");
                        break;
                }


            }

            // OLE DB .NET Provider: DBType Access and Excel
            //   Parameter names are not supported for the OLE DB provider. But the Parameter Collection and the Order of the Parameters are important

            _sb.Remove(_sb.Length - 1, 1);
            _sb.Append(") ");

            return _sb.ToString();
        }


        /// <summary>
        /// Adds " FROM [tablename]" to the SQL Statement based on the given table name
        /// </summary>
        public void AddFROM()
        {
            _sb.Append(" FROM ");
            _sb.Append(packTableName(_tableName));
        }

        /// <summary>
        /// Adds " FROM [tablename]" to the SQL Statement based on the given table name
        /// </summary>
        public void AddFROM(string tableName)
        {
            _sb.Append(" FROM ");
            _sb.Append(packTableName(tableName));
            _tableName = tableName;
        }

        // WHERE ([f1] OPERATOR filter1 AND [f2] OPERATOR filter2 AND [f3] OPERATOR filter3 )
        /// <summary>
        /// Adds one option >= <= = <> per field as where filter. If the filter is empty no where statement for this field is added.
        /// </summary>
        public void AddWHERE()
        {
            if (_schemaDataTable == null)
            {
                AddWHERE_WithoutDataInfo();
                return;
            }

            AddWHERE_WithDataInfo();
        }

        /// <summary>
        /// see AddWHERE
        /// </summary>
        private void AddWHERE_WithoutDataInfo()
        {
            if (_filters == null) return;
            if (_filters.Count == 0) return;

            int countAddedWhereStatements = 0;
            for (int i = 0; i < _filters.Count; i++)
            {
                if (_filters[i] == string.Empty) {  continue;   }

                string filterPart;

                if ((_filters[i][0] == '=') || (_filters[i][0] == '<') || (_filters[i][0] == '>'))
                {   // operator - no LIKE
                    string op, val;
                    SplitToOperatorAndValue(_filters[i], out op, out val);
                    decimal number;
                    if (decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        filterPart = op + val;
                    }
                    else
                    {
                        filterPart = op + " '" + val.Replace("'", "''") + "'";
                    }
                }
                else
                {   // text filter only -> use LIKE
                    if (_filters[i].Contains("*"))
                    {
                        // trained custer behaviour --> convert all * to %
                        filterPart = " LIKE '" + _filters[i].Replace("*", _wildCardAsterix).Replace("'", "''") + "'";
                    }
                    else
                    {
                        filterPart = " LIKE '" + _filters[i].Replace("'", "''") + _wildCardAsterix + "'";  // add a custom wildcard symbol at the end
                    }
                }

                // AND / WHERE
                if (countAddedWhereStatements == 0) { _sb.Append(" WHERE ("); }
                else { _sb.Append(" AND "); }
                countAddedWhereStatements++;

                // (
                _sb.Append("(");
                // [F1]
                _sb.Append(packFieldName(_fields[i]));
                // LIKE 'aaaa%'
                _sb.Append(filterPart);
                // )
                _sb.Append(")");

            }

            if (_specialFilters != null)
            {

                for (int i = 0; i < _specialFilters.Count; i++)
                {
                    // AND / WHERE
                    if (countAddedWhereStatements == 0) { _sb.Append(" WHERE ("); }
                    else { _sb.Append(" AND "); }
                    countAddedWhereStatements++;

                    // (
                    _sb.Append("(");
                    // [F1]=2
                    _sb.Append(_specialFilters[i]);
                    // )
                    _sb.Append(")");
                }

            }


            if (countAddedWhereStatements > 0) _sb.Append(")");

        }


        /// <summary>
        /// see AddWHERE. Version with SchemaDataTable available.
        /// </summary>
        private void AddWHERE_WithDataInfo()
        {
            if (_filters == null) return;
            if (_filters.Count == 0) return;

            int countAddedWhereStatements = 0;
            for (int i = 0; i < _filters.Count; i++)
            {
                if (_filters[i] == string.Empty) { continue; }   
                
                string filterPart = AnalyzeWhereFilter(_fields[i], _filters[i], (SimpleDataType)_schemaDataTable.Rows[i][_colSimpleDataType]);
                if (filterPart == String.Empty)
                {
                    // flag as invalid
                    _schemaDataTable.Rows[i][_schemaDataTable.Columns.IndexOf(DBTools.ColName_FilterValue)] = "";
                }
                else
                {
                    // AND / WHERE
                    if (countAddedWhereStatements == 0) { _sb.Append(" WHERE ("); }
                    else { _sb.Append(" AND "); }
                    countAddedWhereStatements++;

                    _sb.Append(filterPart);
                }

            }

            if (_specialFilters != null)
            {

                for (int i = 0; i < _specialFilters.Count; i++)
                {
                    // AND / WHERE
                    if (countAddedWhereStatements == 0) { _sb.Append(" WHERE ("); }
                    else { _sb.Append(" AND "); }
                    countAddedWhereStatements++;

                    // (
                    _sb.Append("(");
                    // [F1]=2
                    _sb.Append(_specialFilters[i]);
                    // )
                    _sb.Append(")");
                }

            }


            if (countAddedWhereStatements > 0) _sb.Append(")");

        }


        /// <summary>
        /// handle an input filter value ---> SQL where part
        /// </summary>
        /// <param name="field"></param>
        /// <param name="filter"></param>
        /// <param name="dataType"></param>
        /// <returns></returns>
        private string AnalyzeWhereFilter(string field, string filter, SimpleDataType dataType)
        {
            int tokenCount=1;
            string logicalOperator=string.Empty;

            // look for logical operator
            int pos = filter.IndexOf(" AND ", 0, StringComparison.CurrentCultureIgnoreCase);
            string token1, token2;
            if (pos > 0)
            {   // string is separated into two parts
                token1 = filter.Substring(0,pos);
                token2 = filter.Substring(pos+5);
                logicalOperator = " AND ";
                tokenCount = 2;
            }
            else
            {
                pos = filter.IndexOf(" OR ", 0, StringComparison.CurrentCultureIgnoreCase);
                if (pos > 0)
                {
                    token1 = filter.Substring(0,pos);
                    token2 = filter.Substring(pos+4);
                    logicalOperator = " OR ";
                    tokenCount = 2;
                }
                else
                {
                    token1 = filter;
                    token2 = string.Empty;
                    tokenCount = 1;
                }
            }

            if (tokenCount == 1)
            {
                return TokenToWherePart(field, token1, dataType);
            }
            else
            {   // dangerous if more than 2 tokens are supported in future implementations (commands are stored in token1)
                    string part1 = TokenToWherePart(field, token1, dataType);
                    string part2 = TokenToWherePart(field, token2, dataType);
                    if ((part1 == String.Empty) || (part2 == String.Empty)) return String.Empty;
                    return "(" + part1 + logicalOperator + part2 + ")";
            }
            
        }


        private string TokenToWherePart(string field, string token, SimpleDataType dataType)
        {
            StringBuilder fb = new StringBuilder();
            fb.Append("(");
            fb.Append(packFieldName(field));

            // separate into sql operator and pure filter (can be empty!)
            string op, val;
            SplitToOperatorAndValue(token, out op, out val);


            // Special case for IsNull and IsNotNull
            if (val.Equals(UserInput_IsNull, StringComparison.CurrentCultureIgnoreCase))
            {
                fb.Append(" Is Null");
                if ((dataType == SimpleDataType.dataString) || (dataType == SimpleDataType.Unknown))
                {
                    fb.Append(" OR ");
                    fb.Append(packFieldName(field));
                    fb.Append("=''");
                }
                fb.Append(")");
                return fb.ToString();
            }
            if (val.Equals(UserInput_IsNotNull, StringComparison.CurrentCultureIgnoreCase))
            {
                fb.Append(" Is Not Null");
                if ((dataType == SimpleDataType.dataString) || (dataType == SimpleDataType.Unknown))
                {
                    fb.Append(" AND ");
                    fb.Append(packFieldName(field));
                    fb.Append("<>''");
                }
                fb.Append(")");
                return fb.ToString();
            }


            switch (dataType)
            {
                case SimpleDataType.dataString:
                case SimpleDataType.Unknown:
                    if (op == string.Empty)
                    {  // Such-Operator   
                        if (val.Contains("*"))
                        {   // trained custom behaviour --> convert all * to %
                            val = val.Replace("*", _wildCardAsterix);
                        }
                        else
                        {
                            val += _wildCardAsterix;    // add a custom wildcard symbol at the end
                        }
                        fb.Append(" LIKE '");
                        fb.Append(val.Replace("'", "''"));
                        fb.Append("'");
                    }
                    else
                    {   // normal sql operator
                        if (val.Contains("*"))
                        {   // trained custom behaviour --> convert all * to %
                            val = val.Replace("*", _wildCardAsterix);
                        }
                        fb.Append(op);
                        fb.Append(" '");
                        fb.Append(val.Replace("'", "''"));
                        fb.Append("'");
                    }
                    break;
                case SimpleDataType.dataInt:
                case SimpleDataType.dataFloat:
                    if (op == string.Empty)
                    {  // Such-Operator   
                        fb.Append("=");  // different to strings! here only equal. not because of the performance but avoid misinterpretations like ">12" or "<0.6" or "-1"
                    }
                    else
                    {   // sql operator
                        fb.Append(op);  
                    }
                    decimal number;
                    if (!decimal.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                    {
                        return String.Empty;
                    }
                    fb.Append(val);
                    break;
                case SimpleDataType.dataBool:
                    if (op == string.Empty)
                    {  // Such-Operator   
                        fb.Append("=");  
                    }
                    else
                    {   // sql operator
                        fb.Append(op);  
                    }
                    fb.Append(DVConvert.ToBoolean(val).ToString());  // convert to boolean to avoid misinterpretation
                    break;
                case SimpleDataType.dataDate:
                    if (op == string.Empty)
                    {  // Such-Operator   
                        fb.Append("=");  
                    }
                    else
                    {   // sql operator
                        fb.Append(op);  
                    }
                    DateTime d;
                    try
                    {
                        d = Convert.ToDateTime(val);
                    }
                    catch
                    {
                        return String.Empty;
                    }
                    fb.Append(DBTools.ConvertToAccessDateString(d));
                    break;
                default:
                    break;
            }

            fb.Append(")");
            return fb.ToString();
        }


        /// <summary>
        /// example [VHÖße] <= -.1 ---> token = "<=-.1" --> op = "<=" val "-.1"
        /// example [VHÖße] <> .1   ---> op ="<>"  val = ".1"
        /// example [VHÖße] =1      ---> op = "="   val = "1"
        /// example [VHÖße] >= 1    ---> op = ">="  val = "1"
        /// </summary>
        /// <param name="token"></param>
        /// <param name="op"></param>
        /// <param name="value"></param>
        private void SplitToOperatorAndValue(string token, out string op, out string value)
        {
            if (token.Length < 2)
            {
                op = String.Empty;
                value = token;
                return;
            }

            if ((token[0] == '=') || (token[0] == '<') || (token[0] == '>'))
            {   // operator found
                if ((token[1] == '=') || (token[1] == '>'))
                {
                    op = token.Substring(0, 2);
                    value = token.Substring(2).Trim();
                    return;
                }
                op = token.Substring(0, 1);
                value = token.Substring(1).Trim();
                return;
            }

            // no operator, just value
            op = String.Empty;
            value = token.Trim();
        }



        /// <summary>
        /// Adds ORDER BY [1],[2],[3] based is the filed index (not the sql field index, which is the field + 1)
        /// </summary>
        /// <param name="startField"></param>
        /// <param name="countFields"></param>
        public void AddORDERBY(int startField, int countFields)
        {
            if ((_fields == null) || (startField > _fields.Count)) return;
            if (countFields > _fields.Count) countFields = _fields.Count;

            int last = countFields + startField - 1;
            if (last > _fields.Count) last = _fields.Count;

            _sb.Append(" ORDER BY ");
            _sb.Append(packFieldName(_fields[startField - 1]));

            for (int i = startField + 1; i <= last; i++)
            {
                _sb.Append(", ");
                _sb.Append(packFieldName(_fields[i - 1]));
            }
        }


        /// <summary>
        /// Calls Clear, AddSELECT, AddFROM, AddWHERE, AddORDERBY(2,1)
        /// </summary>
        /// <returns></returns>
        public string BuildFullSQL()
        {
            Clear();

            AddSELECT();

            AddFROM();

            AddWHERE();

            AddORDERBY(2, 1);

            return _sb.ToString();
        }

        /// <summary>
        /// Calls Clear, AddSELECT, AddFROM, AddWHERE, ...
        /// this version supports additional where and (if '' the default) order by statements
        /// </summary>
        /// 
        /// <returns></returns>
        public string BuildFullSQL(string addWhereStatements, String addOrderByStatements)
        {
            Clear();

            AddSELECT();

            AddFROM();

            AddWHERE();

            if (!string.IsNullOrEmpty(addWhereStatements))
            {
                // maybe there is already a added where part in the string:

                if (_sb.ToString().Contains(" WHERE "))
                {   // if yet there, add an and
                    _sb.Append(" AND ");
                }
                else
                {
                    _sb.Append(" WHERE ");
                }
                _sb.Append(addWhereStatements);

            }

            if (addWhereStatements == null) return _sb.ToString();



            if (addOrderByStatements == string.Empty)
            {   // default
                AddORDERBY(2, 1);
            }
            else
            {
                _sb.Append(" ORDER BY ");
                _sb.Append(addOrderByStatements);
            }

            return _sb.ToString();
        }

        /// <summary>
        /// Returns the current SQL Statement based on the StringBuilder.
        /// </summary>
        public override string ToString()
        {
            return _sb.ToString();
        }

        private void UpdateInfosFromSchemaTable()
        {
            if (_schemaDataTable == null) return;

            var colNr = _schemaDataTable.Columns.IndexOf(DBTools.ColName_ColumnName);
            if (colNr >= 0)
            {
                if (_fields == null) _fields = new List<string>(_schemaDataTable.Rows.Count);
                _fields.Clear();

                for (int i = 0; i < _schemaDataTable.Rows.Count; i++)
                {
                    _fields.Add(_schemaDataTable.Rows[i][colNr].ToString());
                }
            }

            colNr = _schemaDataTable.Columns.IndexOf(DBTools.ColName_FieldAlias);
            if (colNr >= 0)
            {
                if (_alias == null) { _alias = new List<string>(_schemaDataTable.Rows.Count); }
                _alias.Clear();

                for (int i = 0; i < _schemaDataTable.Rows.Count; i++)
                {
                    _alias.Add(_schemaDataTable.Rows[i][colNr].ToString());
                }
            }

            colNr = _schemaDataTable.Columns.IndexOf(DBTools.ColName_FilterValue);
            if (colNr >= 0)
            {
                if (_filters == null) _filters = new List<string>(_schemaDataTable.Rows.Count);
                _filters.Clear();

                for (int i = 0; i < _schemaDataTable.Rows.Count; i++)
                {
                    _filters.Add(_schemaDataTable.Rows[i][colNr].ToString().Trim());
                }
            }

            _tableName = _schemaDataTable.TableName;

            _colSimpleDataType = _schemaDataTable.Columns.IndexOf(DBTools.ColName_SimpleDataType);
        }

        private string packFieldName(string fieldName)
        {
            return LB + fieldName + RB;
        }

        private string packAliasName(string aliasName)
        {
            return LB + aliasName + RB;
        }

        private string packTableName(string tableName)
        {
            return LB + tableName + RB;
        }

    }
}
