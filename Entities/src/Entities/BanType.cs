/*
 * Enumerates the ban kinds stored in User.BanType next to User.BanTime; the values run from 0 to
 * 40 with no gaps.
 */
namespace Entities
{
    public enum BanType
    {
        /// <summary>
        /// None is 0, the default of the enum, so a User whose BanType was never set holds None.
        /// </summary>
        None = 0,
        Chat = 1,
        L_2_A = 2,
        L_2_B = 3,
        L_2_C = 4,
        L_3 = 5,
        L_6_B = 6,
        L_6_C = 7,
        L_7_A = 8,
        L_7_B = 9,
        P_1_1 = 10,
        P_1_2 = 11,
        P_1_3 = 12,
        P_1_4 = 13,
        P_2_1 = 14,
        P_2_2 = 15,
        P_2_3 = 16,
        P_2_4 = 17,
        P_2_5 = 18,
        P_3_1 = 19,
        P_3_2 = 20,
        P_3_3 = 21,
        P_3_4 = 22,
        P_4_1 = 23,
        P_4_2 = 24,
        P_4_3 = 25,
        P_4_4 = 26,
        P_4_5 = 27,
        P_4_6 = 28,
        P_4_7 = 29,
        P_4_8 = 30,
        P_4_9 = 31,
        P_4_10 = 32,
        P_5_1 = 33,
        P_5_2 = 34,
        P_5_3 = 35,
        P_5_4 = 36,
        P_5_5 = 37,
        P_5_6 = 38,
        P_5_7 = 39,
        P_5_8 = 40
    }
}
