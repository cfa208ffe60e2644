/*
 * Account roles with explicit codes 0 to 4; User is 0 and so is the Role of a new User until set.
 */
namespace Entities
{
    public enum UserRole 
    {
        User = 0,
        Tester = 1,
        Admin = 2,
        Moderator = 3,
        Pirate = 4
    }
}
