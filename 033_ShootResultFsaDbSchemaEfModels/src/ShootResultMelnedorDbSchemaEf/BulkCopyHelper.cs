/*
 * Bulk-inserts a buffered list of T items into a named SQL Server table within one transaction.
 * Callers fill ListContent and then call BulkInsert, which hands the list to a TypedDbDataReader
 * that SqlBulkCopy reads rows from.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;

namespace ShootResultMelnedorDbSchemaEf
{
    public class BulkCopyHelper<T>
    {
        public string ConnectionString { get; set; }
        /// <summary>
        /// BulkInsert never clears this list, so calling it twice sends the same items again.
        /// </summary>
        public List<T> ListContent { get; set; }

        public BulkCopyHelper(string connStr)
        {
            ListContent = new List<T>();
            ConnectionString = connStr;
        }

        public void BulkInsert(string tableName)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                // The transaction is passed to SqlBulkCopy so every batch commits or rolls back
                // together.
                SqlTransaction tran = connection.BeginTransaction();
                using (SqlBulkCopy sqlBulkCopy = new SqlBulkCopy(connection,
                    SqlBulkCopyOptions.Default, tran))
                {
                    // For example, 250 items go as batches of 100, 100 and 50, all inside the one
                    // transaction.
                    sqlBulkCopy.BatchSize = 100;
                    sqlBulkCopy.DestinationTableName = tableName;
                    try
                    {
                        TypedDbDataReader<T> dt = new TypedDbDataReader<T>(ListContent);
                        sqlBulkCopy.WriteToServer(dt);
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Any failure in reading, copying or committing lands here; the rows sent
                        // so far are undone, the message is written to the console and the
                        // exception is rethrown to the caller.
                        tran.Rollback();
                        connection.Close();
                        Console.WriteLine(ex.Message);
                        throw;
                    }
                }

                connection.Close();
            }
        }
    }
}
