/*
 * Static helpers around a schema DataTable in which each row describes one field, held in the
 * columns named by the ColName_ constants. DBSqlBuilder reads ColumnName, FieldAlias, FilterValue
 * and SimpleDataType from such a table to build its field list and typed WHERE parts.
 * PopulateSimpleDataType must run before the builder uses the table, since it fills SimpleDataType
 * from the provider-specific codes in ProviderType. The other helpers build Access and Excel
 * connection strings, format Access date literals, read column metadata from a DataTable, hand out
 * counter-based IDs and strip a server name from a data source string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace EvviMex.DB
{
    /// <summary>
    /// Diese Klasse bietet ein paar Funktionen für DBSqlBuilder
    /// </summary>
    public class DBTools
    {
        /// <summary>
        /// default name of the column with the filter values (type string)
        /// </summary>
        public const string ColName_FilterValue = "FilterValue";
        /// <summary>
        /// default name of the column with the field aliases (type string)
        /// </summary>
        public const string ColName_FieldAlias = "FieldAlias";
        /// <summary>
        /// default name of the column with the simple data type
        /// </summary>
        public const string ColName_SimpleDataType = "SimpleDataType";
        /// <summary>
        /// default name of the column with the provider type (as DBType to simple data type)
        /// </summary>
        public const string ColName_ProviderType = "ProviderType";

        /// <summary>
        /// Name of the schema column that holds field names; DBSqlBuilder copies it into its field
        /// list, and GetSimpleDataTypeForField and GetFieldNamesFromMetaTable look fields up
        /// through it.
        /// </summary>
        public const string ColName_ColumnName = "ColumnName";

        /// <summary>
        /// Static counter behind GetAutoID, shared by all callers in the process; it starts at 0,
        /// so the first ID handed out is 1.
        /// </summary>
        private static int _autoID = 0;

        public static void ShowTableViewer(DataTable dt)
        {
            // The form is shown modelessly with Show, so this method returns at once and the form
            // stays bound to the same DataTable instance.
            frmTableViewer vw = new frmTableViewer();
            vw.dgv.DataSource = dt;
            vw.Show();
        }


        /// <summary>
        /// example: "jdbc:odbc:Driver={Microsoft Access Driver (*.mdb)};DBQ=Datenbank.mdb; Uid=; Pwd=}";
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="checkFileExists"></param>
        /// <returns></returns>
        public static string MakeAccessConnectionString(string fileName, bool checkFileExists)
        {
            // A missing file yields an empty string whether or not checkFileExists is set; the
            // flag only decides if the user also gets an error box.
            if (!System.IO.File.Exists(fileName))
            {
                if (checkFileExists)
                {
                    System.Windows.Forms.MessageBox.Show(string.Format(EvviMex.Base.Properties.Resources.MsgFileNotExist.Replace("<br>", "\r\n"), fileName), EvviMex.Base.Properties.Resources.MBoxTitleConnectionString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                }
                return string.Empty;
            }

            // Builds an ODBC string by hand: DBQ takes the full path and DefaultDir the file's
            // folder, followed by fixed driver settings.
            string connStr;

            // using ODBC
            connStr = "ODBC;DSN=MS Access Database;DBQ=" + fileName
                    + ";DefaultDir=" + System.IO.Path.GetDirectoryName(fileName)
                    + ";DriverId=25;FIL=MS Access;" + "MaxBufferSize=2048;PageTimeout=5;";

            return connStr;
        }


        /// <summary>
        /// example: "jdbc:odbc:Provider=Microsoft.Jet.OLEDB.4.0; Data Source=Datenbank.mdb;Uid=;Pwd=;";
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="checkFileExists"></param>
        /// <returns></returns>
        public static string GetAccessOleDBConnectionString(string fileName, bool checkFileExists)
        {
            OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
            // The same rule as above applies: no file gives an empty string, and the message box
            // appears only when checkFileExists is true.
            if (System.IO.File.Exists(fileName))
            {
                csb.DataSource = fileName;

                // Microsoft Access 2000/2002/2003 --> Microsoft.Jet.OLEDB.4.0
                // Microsoft Access 2007 -->  Microsoft.ACE.OLEDB.12.0
                if (fileName.ToLower().EndsWith(".accdb"))
                {
                    csb.Provider = "Microsoft.ACE.OLEDB.12.0";
                }
                else
                {
                    csb.Provider = "Microsoft.Jet.OLEDB.4.0";
                }


                return csb.ConnectionString;
            }

            if (checkFileExists)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(EvviMex.Base.Properties.Resources.MsgFileNotExist.Replace("<br>", "\r\n"), fileName), EvviMex.Base.Properties.Resources.MBoxTitleConnectionString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return string.Empty;
        }

        public static string GetExcelOleDBConnectionString(string fileName, bool checkFileExists)
        {
            OleDbConnectionStringBuilder csb = new OleDbConnectionStringBuilder();
            if (System.IO.File.Exists(fileName))
            {
                // Only names ending in ".xls" take Jet with Excel 8.0 and a header row (HDR=YES);
                // "book.xlsx" does not end in ".xls", so it and every other extension take ACE
                // 12.0 with "Excel 12.0 XML" and no HDR setting.
                if (fileName.ToLower().EndsWith(".xls")) // old excel version (xls)
                {
                    csb.Provider = "Microsoft.Jet.OLEDB.4.0";
                    csb.Add("Extended Properties", "Excel 8.0;HDR=YES;");
                }
                else
                {
                    csb.Provider = "Microsoft.ACE.OLEDB.12.0";
                    csb.Add("Extended Properties", "Excel 12.0 XML");
                }


                csb.DataSource = fileName;

                return csb.ConnectionString;
            }

            if (checkFileExists)
            {
                System.Windows.Forms.MessageBox.Show(string.Format(EvviMex.Base.Properties.Resources.MsgFileNotExist.Replace("<br>", "\r\n"), fileName), EvviMex.Base.Properties.Resources.MBoxTitleConnectionString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            return string.Empty;
        }


        /// <summary>
        /// Parts are written unpadded and month comes before day, whatever the current culture, so
        /// March 5 at 14:07:09 gives "#3/5/" then the year, then " 14:7:9#".
        /// </summary>
        public static string ConvertToAccessDateString(DateTime date)
        {
            return "#" + date.Month.ToString() + "/" + date.Day.ToString() + "/" + date.Year.ToString() + " " + date.Hour.ToString() + ":" + date.Minute.ToString() + ":" + date.Second.ToString() + "#";
        }

        public static string ConvertToAccessDateString(DateTime? date)
        {
            // A missing value returns the bare SQL keyword null, without # marks, so callers can
            // paste the result straight into a statement.
            if (!date.HasValue) return "null";

            return ConvertToAccessDateString(date.Value);
        }


        /// <summary>
        /// Writes one SimpleDataType per schema row, choosing how to read the ProviderType cell
        /// from dbType: OleDbType for Access and Excel, SqlDbType for SQL Server, DbType for
        /// Salesforce.
        /// </summary>
        public static void PopulateSimpleDataType(DataTable dt, DBType dbType)
        {
            int colSimple = dt.Columns.IndexOf(ColName_SimpleDataType);
            if (colSimple < 0)
            {
                // The column is added before ProviderType is checked, so a table without
                // ProviderType still leaves this method with an empty SimpleDataType column.
                dt.Columns.Add(ColName_SimpleDataType, typeof(int));
                colSimple = dt.Columns.Count - 1; // new index
            }

            int colOleDbType = dt.Columns.IndexOf(ColName_ProviderType); // ProviderType can be OleDbType or SqlDbType depending on the DBType param
            if (colOleDbType < 0) return;


            // Reset for each row inside every branch; for Oracle, SQLCe and any other type no
            // branch runs, so the cells keep whatever they held, DBNull for a newly added column.
            SimpleDataType dt1 = SimpleDataType.Unknown; 

            switch (dbType)
            {
                case DBType.Access: 
                case DBType.Excel:

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // Unboxing to the enum needs each ProviderType cell to hold that enum or
                        // its underlying int; any other boxed type makes the cast throw.
                        switch ((OleDbType)dt.Rows[i][colOleDbType])
                        {
                            case OleDbType.Boolean:
                                dt1 = SimpleDataType.dataBool;
                                break;
                            case OleDbType.SmallInt:
                            case OleDbType.Integer:
                            case OleDbType.TinyInt:
                            case OleDbType.UnsignedTinyInt:
                            case OleDbType.UnsignedSmallInt:
                            case OleDbType.UnsignedInt:
                            case OleDbType.BigInt:
                            case OleDbType.UnsignedBigInt:
                                dt1 = SimpleDataType.dataInt;
                                break;
                            case OleDbType.Date:
                                dt1 = SimpleDataType.dataDate;
                                break;
                            case OleDbType.Single:
                            case OleDbType.Double:
                            case OleDbType.Currency:
                            case OleDbType.Decimal:
                            case OleDbType.Numeric:
                            case OleDbType.VarNumeric:
                                dt1 = SimpleDataType.dataFloat;
                                break;
                            case OleDbType.BSTR:
                            case OleDbType.Char:
                            case OleDbType.WChar:
                            case OleDbType.VarWChar:
                                dt1 = SimpleDataType.dataString;
                                break;
                            // Provider types not listed, such as binary or GUID codes, become
                            // Unknown, which TokenToWherePart treats like a string and filters
                            // with LIKE.
                            default:
                                dt1 = SimpleDataType.Unknown;
                                break;
                        }
                        dt.Rows[i][colSimple] = dt1;
                    }
                    break;
                case DBType.SQLServer:
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        switch ((SqlDbType)dt.Rows[i][colOleDbType])
                        {
                            case SqlDbType.Bit:
                                dt1 = SimpleDataType.dataBool;
                                break;
                            case SqlDbType.BigInt:
                            case SqlDbType.Int:
                            case SqlDbType.TinyInt:
                                dt1 = SimpleDataType.dataInt;
                                break;
                            case SqlDbType.DateTime:
                            case SqlDbType.SmallDateTime:
                            case SqlDbType.Date:
                            case SqlDbType.Time:
                            case SqlDbType.DateTime2:
                            case SqlDbType.DateTimeOffset:
                                dt1 = SimpleDataType.dataDate;
                                break;
                            case SqlDbType.Decimal:
                            case SqlDbType.Float:
                            case SqlDbType.Money:
                            case SqlDbType.Real:
                            case SqlDbType.SmallMoney:
                                dt1 = SimpleDataType.dataFloat;
                                break;
                            case SqlDbType.Char:
                            case SqlDbType.NChar:
                            case SqlDbType.NText:
                            case SqlDbType.NVarChar:
                            case SqlDbType.Text:
                            case SqlDbType.VarChar:
                                dt1 = SimpleDataType.dataString;
                                break;
                            default:
                                dt1 = SimpleDataType.Unknown;
                                break;
                        }
                        dt.Rows[i][colSimple] = dt1;
                    }
                    break;
                case DBType.Salesforce:

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        switch ((DbType)dt.Rows[i][colOleDbType])
                        {
                            case DbType.Boolean:
                                dt1 = SimpleDataType.dataBool;
                                break;
                            case DbType.Byte:
                            case DbType.Int16:
                            case DbType.Int32:
                            case DbType.Int64:
                            case DbType.SByte:
                            case DbType.UInt16:
                            case DbType.UInt32:
                            case DbType.UInt64:
                            case DbType.VarNumeric:
                                dt1 = SimpleDataType.dataInt;
                                break;
                            case DbType.Date:
                            case DbType.DateTime:
                            case DbType.Time:
                            case DbType.DateTime2:
                            case DbType.DateTimeOffset:
                                dt1 = SimpleDataType.dataDate;
                                break;
                            case DbType.Currency:
                            case DbType.Decimal:
                            case DbType.Double:
                            case DbType.Single:
                                dt1 = SimpleDataType.dataFloat;
                                break;
                            case DbType.AnsiString:
                            case DbType.String:
                            case DbType.AnsiStringFixedLength:
                            case DbType.StringFixedLength:
                                dt1 = SimpleDataType.dataString;
                                break;
                            default:
                                dt1 = SimpleDataType.Unknown;
                                break;
                        }
                        dt.Rows[i][colSimple] = dt1;
                    }
                    break;
                case DBType.Oracle:
                case DBType.SQLCe:
                default:
                    break;
            }

        }

        public static void CorrectNamesInSchemaDataTable(DataTable dt, List<String> fieldNames)
        {
            // Names are assigned by position, so nothing is changed unless the list has exactly
            // one entry per schema row.
            if (dt.Rows.Count != fieldNames.Count) return;

            int colName = dt.Columns.IndexOf(ColName_ColumnName);
            if (colName < 0) return;

            // Clears ReadOnly first so that the assignments below are accepted even when the
            // column was marked read-only.
            dt.Columns[colName].ReadOnly = false;

            for (int i = 0; i < fieldNames.Count; i++)
            {
                dt.Rows[i][colName] = fieldNames[i];
            }
        }


        public static SimpleDataType GetSimpleDataTypeForField(DataTable schemaTable, string fieldName)
        {
            int colSimple = schemaTable.Columns.IndexOf(ColName_SimpleDataType);
            int colName = schemaTable.Columns.IndexOf(ColName_ColumnName);
            if ((colSimple < 0) || (colName < 0)) return SimpleDataType.Unknown;

            // Builds a DataTable.Select expression with single quotes doubled, so a field named
            // it's becomes ColumnName='it''s'; a null name is searched as an empty string.
            string quer = ColName_ColumnName + "='" + (fieldName ?? string.Empty).Replace("'", "''") + "'";

            DataRow[] dr = schemaTable.Select(quer);
            // No matching row gives Unknown; with duplicate names the first matching row decides.
            if (dr.Length < 1) return SimpleDataType.Unknown;

            return (SimpleDataType)dr[0][colSimple];
        }



        /// <summary>
        /// Derives one entry per column, not per row, from each column's .NET type name.
        /// </summary>
        public static SimpleDataType[] GetSimpleDataTypeFormDataTable(DataTable dt)
        {

            //  rows.count  ! <---> dt.count
            SimpleDataType[] cts = new SimpleDataType[dt.Columns.Count];


            for (int i = 0; i < dt.Columns.Count; i++)
            {
                string typeStr = dt.Columns[i].DataType.FullName;

                switch (typeStr)    // typeStr values are more or less system specific
                {
                    case "System.String":
                        cts[i] = SimpleDataType.dataString;
                        break;
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                        cts[i] = SimpleDataType.dataInt;
                        break;
                    case "System.Single":
                    case "System.Double":
                    case "System.Decimal":
                        cts[i] = SimpleDataType.dataFloat;
                        break;
                    case "System.Boolean":
                        cts[i] = SimpleDataType.dataBool;
                        break;
                    case "System.DateTime":
                        cts[i] = SimpleDataType.dataDate;
                        break;
                    case "System.Char":
                        cts[i] = SimpleDataType.dataString;
                        break;
                    case "System.Byte":
                    case "System.SByte":
                    case "System.UInt16":
                    case "System.UInt32":
                    case "System.UInt64":
                        cts[i] = SimpleDataType.dataInt;
                        break;
                    // Any type not listed, for example Guid or byte[], falls back to dataString,
                    // whereas PopulateSimpleDataType falls back to Unknown for unlisted provider
                    // codes.
                    default:
                        cts[i] = SimpleDataType.dataString;
                        break;
                }
            }
            return cts;


        }


        public static List<String> GetFieldNamesFromMetaTable(DataTable metaTable)
        {
            // The meta table must contain a ColumnName column, since its index is used without a
            // check; each cell goes through ToString, so DBNull becomes an empty string.
            List<String> fieldNames = new List<string>(metaTable.Rows.Count);

            int colName = metaTable.Columns.IndexOf(ColName_ColumnName);


            for (int i = 0; i < metaTable.Rows.Count; i++)
            {
                fieldNames.Add(metaTable.Rows[i][colName].ToString());
            }
            return fieldNames;
        }


        /// <summary>
        /// Instance method that returns column names in the table's column order, one per column.
        /// </summary>
        public List<String> GetFieldNamesFromDataTable(DataTable dt)
        {
            List<String> fieldNames = new List<string>(dt.Columns.Count);

            for (int i = 0; i < dt.Columns.Count; i++)
            {
                fieldNames.Add(dt.Columns[i].ColumnName);
            }

            return fieldNames;
        }

        public int[] GetColumnSizeFromDataTable(DataTable dt)
        {
            int[] cs = new int[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // DataColumn.MaxLength is -1 for columns with no length limit, so callers must not
                // read -1 as a real size.
                cs[i] = dt.Columns[i].MaxLength;
            }

            return cs;
        }

        public bool[] GetAllowNullValueFromDataTable(DataTable dt)
        {
            bool[] val = new bool[dt.Columns.Count];
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // One flag per column, in column order, taken from AllowDBNull.
                val[i] = dt.Columns[i].AllowDBNull;
            }

            return val;
        }


        /// <summary>
        /// Start at 1
        /// </summary>
        /// <returns></returns>
        [CodeParser(FunctionName = "AutoID", Description = "Liefert einen int für einen automatischen ID in einer Datenbank. Start bei 1.")]
        public static int GetAutoID()
        {
            // Each call increments the shared counter before returning it, so successive calls
            // return 1, 2, 3 and so on.
            _autoID++;
            if (_autoID > Int32.MaxValue) _autoID = 1;  // well, at the turning point the function may return an wrong value


            return _autoID;
        }


        public static string GetServerNameFromDataSourceName(string datasourcename)
        {
            string result = datasourcename;
            
            // A leading double backslash is dropped first, so "\\SRV01\INST" becomes "SRV01\INST"
            // before the cut below.
            if (StringTools.Left(datasourcename, 2) == "\\\\")
            {
                result = datasourcename.Substring(2);
            }

            int pos = result.IndexOf('\\');
            // Keeps the text before the first backslash, giving "SRV01" in both "\\SRV01\INST" and
            // "SRV01\INST"; a name without a backslash, such as "localhost", comes back unchanged,
            // and a backslash at index 0 is not cut.
            if (pos > 0)
            {
                result = result.Substring(0, pos);
            }
            
            return result;
        }

    }
}
