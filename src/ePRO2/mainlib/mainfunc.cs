/*
 * Looks up a menu key in appSettings and checks whether the user ID appears in that key's
 * comma-separated list.
 */
using System;
using System.Configuration;

namespace mainlib
{
    public class mainfunc
    {
        //檢查使用者是否可用此選單: 1 可用, 0 不可用 (Web.config appSettings: 選單 = 使用者,使用者)
        public int CheckUserMenu(string userId, string menuId)
        {
            string users = ConfigurationManager.AppSettings[menuId];
            if (users == null)
            {
                return 0;
            }
            // Matching is exact and case-sensitive, and spaces are kept, so "a, b" does not match
            // "b".
            return Array.IndexOf(users.Split(','), userId) >= 0 ? 1 : 0;
        }
    }
}
