// Stand-in for the game's servers: PvPBattle.php, the PvP database (users ranked in the order they join,
// their turns, rivals near a rank, the server's day), one database whatever host name the URL has.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class PvPBattle
    {
        public class User
        {
            public string userID;
            public string name;
            public string country;
            public string timeZone;
            public int power;
            public int level;
            public int isBlock;
            public int turns;
        }

        const int Turns = 5;
        const string File = "pvp.json";
        readonly List<User> users = Program.Load<List<User>>(File); // rank = place in the list + 1
        readonly Random random = new Random();

        public Response Answer(Request request)
        {
            string answer = null;
            lock (users)
            {
                Dictionary<string, string> form = request.Form;
                Dictionary<string, string> query = request.Query;
                if (request.Method == "POST")
                {
                    if (form.ContainsKey("insertNewUser")) answer = InsertNewUser(form);
                    else if (form.ContainsKey("updateLevelUser")) answer = UpdateLevelUser(form);
                    else if (form.ContainsKey("decreseEnergy")) answer = ChangeTurns(form, -1);
                    else if (form.ContainsKey("resetEnergy")) answer = ChangeTurns(form, Turns);
                }
                else if (query.ContainsKey("getRank"))
                {
                    int rank = Rank(Request.Get(query, "userID"));
                    User user = rank == 0 ? null : users[rank - 1];
                    answer = user == null ? "0" : rank + "#" + user.country + "#" + user.turns + "#" + user.name + "#" + user.isBlock;
                }
                else if (query.ContainsKey("time"))
                {
                    answer = ((int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays).ToString();
                }
                else if (query.ContainsKey("competitor"))
                {
                    int myRank;
                    if (!int.TryParse(Request.Get(query, "myRank"), out myRank)) return Response.Text(400, "bad rank");
                    answer = Competitors(myRank, Request.Get(query, "refresh") == "1");
                }
            }
            return answer == null ? Response.Text(404, "not found") : Response.Text(200, answer);
        }

        int Rank(string userID)
        {
            return users.FindIndex(u => u.userID == userID) + 1;
        }

        string InsertNewUser(Dictionary<string, string> form)
        {
            int power, level, isBlock;
            if (Request.Get(form, "userID") == "" || !form.ContainsKey("userName") || !form.ContainsKey("country") || !form.ContainsKey("timeZone")
                || !int.TryParse(Request.Get(form, "power"), out power) || !int.TryParse(Request.Get(form, "level"), out level)
                || !int.TryParse(Request.Get(form, "isBlock"), out isBlock)) return "0";
            int rank = Rank(form["userID"]);
            if (rank > 0) return rank.ToString();
            users.Add(new User
            {
                userID = form["userID"], name = form["userName"], country = form["country"], timeZone = form["timeZone"],
                power = power, level = level, isBlock = isBlock, turns = Turns
            });
            Program.Save(File, users);
            return users.Count.ToString();
        }

        string UpdateLevelUser(Dictionary<string, string> form)
        {
            int rank = Rank(Request.Get(form, "userID"));
            int power, level;
            if (rank == 0 || !int.TryParse(Request.Get(form, "level"), out level) || !int.TryParse(Request.Get(form, "power"), out power)) return "0";
            users[rank - 1].level = level;
            users[rank - 1].power = power;
            Program.Save(File, users);
            return "1";
        }

        // change -1 takes a turn (refused with none left); Turns gives all the turns back.
        string ChangeTurns(Dictionary<string, string> form, int change)
        {
            int rank = Rank(Request.Get(form, "userID"));
            if (rank == 0 || (change < 0 && users[rank - 1].turns <= 0)) return "0";
            users[rank - 1].turns = change < 0 ? users[rank - 1].turns - 1 : change;
            Program.Save(File, users);
            return "1";
        }

        // Rivals near rank R, never R itself: refresh=0 takes the nearest ranks above R (R-1, R-2, ...) first, then
        // those below (R+1, ...), up to five; refresh=1 picks five at random among the ten ranks nearest R. By rank.
        string Competitors(int myRank, bool refresh)
        {
            IEnumerable<int> others = Enumerable.Range(1, users.Count).Where(r => r != myRank);
            IEnumerable<int> picked = refresh
                ? others.OrderBy(r => Math.Abs(r - myRank)).Take(10).OrderBy(r => random.Next()).Take(5)
                : others.Where(r => r < myRank).OrderByDescending(r => r).Concat(others.Where(r => r > myRank)).Take(5);
            return string.Join("~", picked.OrderBy(r => r).Select(r =>
            {
                User u = users[r - 1];
                return u.userID + "#" + u.name + "#" + r + "#" + u.power + "#" + u.level + "#" + u.country;
            }));
        }
    }
}
