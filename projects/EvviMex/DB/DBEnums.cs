namespace EvviMex.DB
{
    /// <summary>
    /// Kind of database a connection or SQL statement is built for
    /// </summary>
    public enum DBType
    {
        Access,
        Excel,
        Salesforce,
        SQLServer,
        SQLCe,
        Oracle
    }

    /// <summary>
    /// Provider independent data type of a field (stored as int in the SimpleDataType schema column)
    /// </summary>
    public enum SimpleDataType
    {
        Unknown,
        dataString,
        dataInt,
        dataFloat,
        dataBool,
        dataDate
    }
}
