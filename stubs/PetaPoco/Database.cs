// Stand-in for the PetaPoco micro-ORM, which no package registry here serves. It holds only what
// Form1 calls, and does the real work through ADO.NET and the provider that Form1 names.
using System;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace PetaPoco
{
    public class Database
    {
        private readonly DbProviderFactory factory;

        public Database(string connectionString, string providerName)
        {
            ConnectionString = connectionString;
            // The provider's assembly bears the provider's name and holds its DbProviderFactory.
            Type factoryType = Assembly.Load(providerName).GetTypes().First(t => typeof(DbProviderFactory).IsAssignableFrom(t));
            factory = (DbProviderFactory)factoryType.GetField("Instance").GetValue(null);
        }

        public string ConnectionString { get; }

        /// <summary>
        /// Runs sql with args bound as @0, @1… and returns the first column of its one row, or
        /// default(T) for no row or a null. More than one row throws.
        /// </summary>
        public T SingleOrDefault<T>(string sql, params object[] args)
        {
            using (DbConnection connection = factory.CreateConnection())
            {
                connection.ConnectionString = ConnectionString;
                connection.Open();
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    for (int i = 0; i < args.Length; i++)
                    {
                        DbParameter parameter = command.CreateParameter();
                        parameter.ParameterName = "@" + i;
                        parameter.Value = args[i];
                        command.Parameters.Add(parameter);
                    }

                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        if (!reader.Read())
                            return default(T);
                        T value = reader.IsDBNull(0) ? default(T) : (T)Convert.ChangeType(reader.GetValue(0), typeof(T));
                        if (reader.Read())
                            throw new InvalidOperationException("The query returned more than one row.");
                        return value;
                    }
                }
            }
        }
    }
}
