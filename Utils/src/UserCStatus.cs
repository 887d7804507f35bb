/*
 * Two user status values: PRINACTIVE is 0, PRACTIVE is 1.
 */
namespace Utils
{
    public enum UserCStatus
    {
        PRINACTIVE,
        PRACTIVE
    }
}
