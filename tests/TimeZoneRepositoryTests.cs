/*
 * Drives the repository's console main() with scripted input and captured output, then checks the
 * table by reading it back through select_zone. Rows added here use ids 9001 to 9003 and are
 * deleted again, so the zones loaded by setup stay as they were.
 */
using System;
using System.IO;
using MySql.Data.MySqlClient;
using Xunit;

namespace ClassLibrary1
{
    /// <summary>
    /// Types each job into main() as a user would, against the zones loaded by setup-db.sh.
    /// </summary>
    public class TimeZoneRepositoryTests
    {
        /// <summary>
        /// The menu text main() prints first; for an unknown option it is the whole output.
        /// </summary>
        private const string prompt = "s,i,d,u of time_zone_id,name in time_zone_name\n";

        private static string run(string input)
        {
            // Console streams are shared by the whole process, so each call swaps in a fresh
            // reader and writer before main() reads the option and its arguments, one per line.
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            TimeZoneRepository.main();
            return output.ToString();
        }

        private static string all_zones()
        {
            // A count far above the table size returns every row, each as the name followed
            // directly by the id, then a newline.
            return TimeZoneRepository.select_zone(1, 100000);
        }

        [Fact]
        public void select_lists_rows_from_offset_l1_minus_1_counting_l2_minus_1()
        {
            // Arguments 1 and 4 yield three rows: the first three zones in order.
            Assert.Equal(prompt + "Africa/Abidjan1\nAfrica/Accra2\nAfrica/Addis_Ababa3\n", run("s\n1\n4\n"));
        }

        [Fact]
        public void insert_adds_the_zone_with_thai_name()
        {
            try
            {
                run("i\n9001\nTest/ทดสอบ\n");
                // The leading newline pins the match to the start of a row.
                Assert.Contains("\nTest/ทดสอบ9001\n", all_zones());
                // A name already taken fails, and the calls after it still connect.
                Assert.Throws<MySqlException>(() => TimeZoneRepository.insert_zone("9004", "Test/ทดสอบ"));
                Assert.Contains("\nTest/ทดสอบ9001\n", all_zones());
            }
            finally
            {
                // This runs even when an assertion fails, so id 9001 is free for the next run.
                TimeZoneRepository.delete_zone("9001");
            }
        }

        [Fact]
        public void update_renames_the_zone()
        {
            TimeZoneRepository.insert_zone("9002", "Test/Old");
            try
            {
                run("u\n9002\nTest/New\n");
                string zones = all_zones();
                Assert.Contains("\nTest/New9002\n", zones);
                Assert.DoesNotContain("Test/Old", zones);
            }
            finally
            {
                TimeZoneRepository.delete_zone("9002");
            }
        }

        [Fact]
        public void delete_removes_the_zone()
        {
            TimeZoneRepository.insert_zone("9003", "Test/Gone");
            run("d\n9003\n");
            Assert.DoesNotContain("Test/Gone", all_zones());
        }

        [Fact]
        public void unknown_option_prints_the_prompt_alone_and_touches_nothing()
        {
            string before = all_zones();
            // Checking both the exact output and the unchanged table shows any stray query or
            // write.
            Assert.Equal(prompt, run("x\n"));
            Assert.Equal(before, all_zones());
        }
    }
}
