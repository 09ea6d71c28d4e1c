/*
 * Entry point that hands control straight to the repository's console main routine.
 */
namespace ClassLibrary1
{
    public class Program
    {
        public static void Main()
        {
            TimeZoneRepository.main();
        }
    }
}
