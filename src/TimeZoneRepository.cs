/*
 * A console menu reads one letter and runs a select, insert, delete or update against the
 * time_zone_name table in MySQL. Each data method calls open_conn, reuses the shared static
 * connection and command, clears old parameters, runs one statement and closes the connection.
 * After a change, main prints a fixed window of rows through select_zone so the result can be
 * seen.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using MySql.Data.MySqlClient; 

namespace ClassLibrary1
{
    public class TimeZoneRepository
    {

        /// <summary>
        /// Only "s", "i", "d" and "u" do anything; any other input falls through to the final
        /// Console.Read.
        /// </summary>
        private static string opt;
        private static  MySqlConnection conn = new MySqlConnection();
        /// <summary>
        /// Shared by all four data methods; open_conn binds it to conn, so it must run before any
        /// execute.
        /// </summary>
        private static MySqlCommand cmd = new MySqlCommand();
        public static void main()
        {
            Console.WriteLine("s,i,d,u of time_zone_id,name in time_zone_name");
            opt = Console.ReadLine();
            string zid , zname;
            if (opt == "s")
            {
                // Convert.ToInt32 throws FormatException on text that is not a number.
                int l1 = Convert.ToInt32(Console.ReadLine());
                int l2 = Convert.ToInt32(Console.ReadLine());
                Console.Write( select_zone(l1, l2));
            }
            if (opt == "i")
            {
                zid = Console.ReadLine();
                zname = Console.ReadLine();
                insert_zone(zid, zname);
                Console.Write(select_zone(1680, 1750));
            }
            if (opt == "d")
            {
                zid = Console.ReadLine();
                delete_zone(zid);
                Console.Write(select_zone(1680, 1750));
            }
            if (opt == "u")
            {
                zid = Console.ReadLine();
                zname = Console.ReadLine();
                update_zone(zid, zname);
                Console.Write(select_zone(1680, 1750));
            }
            Console.Read();    
        }
        public static void open_conn() 
        {
            // The connection string is set only on the first call. Open requires conn to be
            // closed; each caller closes it after its single command, but one that threw left
            // it open, so it is closed here first.
            if (conn.ConnectionString.Length == 0)
            {
                conn.ConnectionString = "server=127.0.0.1;user id=root;password=;database=mysql;charset=tis620;";
            }
            cmd.Connection = conn;
            conn.Close();
            conn.Open();
        }

        public static string select_zone(int l1, int l2)
        {
            open_conn();
            // The command is shared, so parameters left by an earlier insert, delete or update are
            // removed here.
            cmd.Parameters.Clear();
            // MySQL reads "limit offset,count", so l1-1 rows are skipped and up to l2-1 rows are
            // returned; for example (1680, 1750) gives "limit 1679,1749". checked throws
            // OverflowException when l1 or l2 is int.MinValue.
            cmd.CommandText = "select name,time_zone_id from time_zone_name limit " 
                + checked(l1 - 1) + "," + checked(l2 - 1);
            MySqlDataReader dr = cmd.ExecuteReader();
            string str = "";
            while (dr.Read())
            {
                // Name and id are joined with no separator, and each row ends with a newline.
                str = str + dr[0] + dr[1] + '\n' ;
            }
            conn.Close();
            return str;
        }

        public static void insert_zone(string zid,string zname)
        {
            open_conn();
            cmd.Parameters.Clear();
            cmd.CommandText = "insert into time_zone_name (time_zone_id,name)values(@zid,@zname)";
            // Parameters are bound by name, so the order of AddWithValue calls does not matter.
            cmd.Parameters.AddWithValue("@zid", zid);
            cmd.Parameters.AddWithValue("@zname", zname);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        public static void delete_zone(string zid)
        {
            open_conn();
            cmd.Parameters.Clear();
            cmd.CommandText = "delete from time_zone_name where time_zone_id = @zid";
            cmd.Parameters.AddWithValue("@zid", zid);
            // Removes every row with that id; when no row matches, nothing changes and no error is
            // raised.
            cmd.ExecuteNonQuery();
            conn.Close();
        }
        public static void update_zone(string zid, string zname)
        {
            open_conn();
            cmd.Parameters.Clear();
            // The leading space in " where" keeps the two joined pieces from running together.
            cmd.CommandText = "update time_zone_name set name = @zname"
                + " where time_zone_id = @zid";
            cmd.Parameters.AddWithValue("@zname", zname);
            cmd.Parameters.AddWithValue("@zid", zid);
            cmd.ExecuteNonQuery();
            conn.Close();
        }
    }
}
