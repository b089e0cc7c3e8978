// Stand-in for System.Data.OleDb, not the real provider: Jet exists only on Windows and Mono's own
// OleDb classes need a library that is long gone. Compiled into the site's assembly, it takes the
// place of System.Data's classes, with only the members that the pages call, and hands the work
// on to SQLite through Mono.Data.Sqlite; the .mdb named by Data Source is a SQLite file.
namespace System.Data.OleDb
{
  using System.Collections.Generic;
  using System.IO;
  using System.Text;
  using Mono.Data.Sqlite;

  public class OleDbConnection
  {
    internal SqliteConnection Sqlite;
    private string file;

    public OleDbConnection(string connectionString)
    {
      foreach(string part in connectionString.Split(';'))
        {
          int eq=part.IndexOf('=');
          if(eq>0&&part.Substring(0,eq).Trim().Equals("Data Source",StringComparison.OrdinalIgnoreCase))
            file=part.Substring(eq+1).Trim();
        }
      Sqlite=new SqliteConnection("Data Source="+file);
    }

    //Jet opens only a database that exists; SQLite would make a new, empty one
    public void Open()
    {
      if(!File.Exists(file))
        throw new FileNotFoundException("Could not find file '"+file+"'.",file);
      Sqlite.Open();
    }

    public void Close()
    {
      Sqlite.Close();
    }
  }

  public class OleDbParameter
  {
    internal object Value;

    //the name is not used: OleDb binds ? placeholders in the order the parameters were added
    public OleDbParameter(string name,object value)
    {
      Value=value;
    }
  }

  public class OleDbParameterCollection
  {
    internal List<OleDbParameter> Items=new List<OleDbParameter>();

    public OleDbParameter Add(OleDbParameter parameter)
    {
      Items.Add(parameter);
      return parameter;
    }

    public OleDbParameter AddWithValue(string name,object value)
    {
      return Add(new OleDbParameter(name,value));
    }
  }

  public class OleDbCommand
  {
    private string sql;
    private OleDbConnection connection;
    private OleDbParameterCollection parameters=new OleDbParameterCollection();

    public OleDbCommand(string sql,OleDbConnection connection)
    {
      this.sql=sql;
      this.connection=connection;
    }

    public OleDbParameterCollection Parameters
    {
      get { return parameters; }
    }

    internal SqliteCommand ToSqlite()
    {
      SqliteCommand cmd=new SqliteCommand(JetToSqlite(sql),connection.Sqlite);
      foreach(OleDbParameter p in parameters.Items)
        cmd.Parameters.Add(new SqliteParameter { Value=p.Value });  //unnamed: bound to the ? in order
      return cmd;
    }

    //Jet joins text with +, SQLite with ||; the pages' SQL uses + outside quotes for nothing else
    private static string JetToSqlite(string jet)
    {
      StringBuilder sqlite=new StringBuilder();
      bool quoted=false;
      foreach(char c in jet)
        {
          if(c=='\'')
            quoted=!quoted;
          sqlite.Append(c=='+'&&!quoted?"||":c.ToString());
        }
      return sqlite.ToString();
    }

    public int ExecuteNonQuery()
    {
      using(SqliteCommand cmd=ToSqlite())
        return cmd.ExecuteNonQuery();
    }

    public object ExecuteScalar()
    {
      using(SqliteCommand cmd=ToSqlite())
        return cmd.ExecuteScalar();
    }
  }

  public class OleDbDataAdapter
  {
    private OleDbCommand selectCommand;

    public OleDbDataAdapter(string sql,OleDbConnection connection)
    {
      selectCommand=new OleDbCommand(sql,connection);
    }

    public OleDbCommand SelectCommand
    {
      get { return selectCommand; }
    }

    //opens and closes the connection itself, as a data adapter does
    public int Fill(DataSet dataSet)
    {
      using(SqliteDataAdapter adapter=new SqliteDataAdapter(selectCommand.ToSqlite()))
        return adapter.Fill(dataSet);
    }
  }
}
