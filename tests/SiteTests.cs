/*
 * Checks announcements, menus, settings and friends through their BLL classes. Announcements are
 * filtered by role and type and ordered newest first; menus and library menus are added, updated,
 * listed and deleted. The settings test reads the config row that QuestionTests resets. Friends
 * are moved into a team and deleted by where clause, and empty or null filters list no menus and
 * change no friends.
 */
using System;
using System.Data;
using System.Linq;
using BLL;
using Webdisk.Model;
using Xunit;
using static Webdisk.Tests.TestDb;

namespace Webdisk.Tests
{
    /// <summary>
    /// 公告、菜单、配置、好友
    /// </summary>
    public class SiteTests
    {
        [Fact]
        public void AnnouncementsFollowRoleAndTypeNewestFirst()
        {
            GGBLL gg = new GGBLL();
            // A fresh name serves as a unique announcement type, so other tests' rows never match.
            string type = NewUser();
            int all = gg.Add(new GGModel { Title = "all", Type = type, DateTime = new DateTime(2020, 1, 1) });
            gg.Add(new GGModel { Title = "teachers", Type = type, Level = ",2,3,", DateTime = new DateTime(2020, 1, 2) });
            gg.Add(new GGModel { Title = "admins", Type = type, Level = ",1," });
            gg.Add(new GGModel { Title = "other type", Type = type + "x" });
            int newest = gg.Add(new GGModel { Title = "newest", Type = type + "x", DateTime = new DateTime(2999, 1, 1) });
            // Role "2" sees its own type's announcements that have no Level or whose Level list
            // contains ",2,": the later-dated "teachers" before "all"; "admins" and the other type
            // are left out.
            DataTable seen = gg.GetAllGG("2", type).Tables[0];
            Assert.Equal(new[] { "teachers", "all" }, seen.Select().Select(r => r["title"].ToString()));
            int total;
            // The far-future date puts "newest" at the top of the first page of size 1 across all
            // types.
            Assert.Equal(newest, gg.GetAllGG(1, 1, out total).Rows[0]["id"]);
            Assert.True(gg.Update(new GGModel { ID = all, Title = "everyone", Type = type }));
            Assert.True(gg.Exists(all));
            Assert.True(gg.Delete(all));
            Assert.True(gg.DeleteList(newest.ToString()));
            Assert.False(gg.Exists(newest));
        }

        [Fact]
        public void MenusAreKeptAndListed()
        {
            MenuBLL menus = new MenuBLL();
            string name = NewUser();
            int id = menus.Add(new MenuModel { Name = name, Url = "a.aspx", Sort = 1 });
            Assert.True(menus.Update(new MenuModel { ID = id, Name = name, Url = "b.aspx" }));
            Assert.Equal("b.aspx", menus.GetMenuDataTable("name='" + name + "'").Rows[0]["url"]);
            Assert.True(menus.Exists(id));
            Assert.True(menus.Delete(id));
            // Deleting an already deleted id returns false.
            Assert.False(menus.DeleteList(id.ToString()));
            ZyMenuBLL library = new ZyMenuBLL();
            int zy = library.Add(new ZyMenu { Name = name });
            Assert.True(library.Update(new ZyMenu { ID = zy, Name = name + "2" }));
            Assert.Single(library.GetZyMenuTable("name='" + name + "2'").Rows);
            Assert.True(library.Delete(zy));
            Assert.False(library.DeleteList(zy.ToString()));
        }

        [Fact]
        public void SettingsAreRead()
        {
            ConfigBLL config = new ConfigBLL();
            Assert.Equal("UserFiles/", config.GetConfigDataSet().Tables[0].Rows[0]["userpath"]);
            Assert.Equal("0", config.GetConfigDataTable().Rows[0]["QuestionNeedToAudit"]);
        }

        [Fact]
        public void FriendsAreMovedIntoTeamsAndRemoved()
        {
            FriendBLL friends = new FriendBLL();
            FriendTeamBLL teams = new FriendTeamBLL();
            string user = NewUser();
            int team = Add("friendteam", new { username = user, name = "class" });
            Add("friend", new { username = user, friendname = "a" });
            Add("friend", new { username = user, friendname = "b" });
            string mine = "username='" + user + "'";
            // Moves both friends matching the filter into the team and returns 2.
            Assert.Equal(2, friends.MoveFriendTeam(team.ToString(), mine));
            int total;
            // The second friend row holds the team id.
            Assert.Equal(team, friends.GetFriendDataTable(1, 10, mine, "id", out total).Rows[1]["team"]);
            Assert.Equal(1, teams.UpdateFriendTeam(team.ToString(), "colleagues"));
            Assert.Equal("colleagues", teams.GetFriendTeam(team.ToString()));
            Assert.Single(teams.GetFriendTeamDataTable(1, 10, mine, "id", out total).Rows);
            Assert.Equal(1, teams.DeleteFriendTeam(team.ToString()));
            // Deleting friend "a" leaves a total of 1.
            Assert.Equal(1, friends.DeleteFriend(mine + " and friendname='a'"));
            friends.GetFriendDataTable(1, 10, mine, "id", out total);
            Assert.Equal(1, total);
        }

        [Fact]
        public void EmptyFiltersListNoMenusAndChangeNoFriends()
        {
            string user = NewUser();
            new MenuBLL().Add(new MenuModel { Name = user });
            new ZyMenuBLL().Add(new ZyMenu { Name = user });
            Add("friend", new { username = user, friendname = "a", team = 3 });
            FriendBLL friends = new FriendBLL();
            // Empty or null filters list no menus instead of every menu.
            Assert.Empty(new MenuBLL().GetMenuDataTable("").Rows);
            Assert.Empty(new ZyMenuBLL().GetZyMenuTable(null).Rows);
            Assert.Equal(0, friends.MoveFriendTeam("1", ""));
            Assert.Equal(0, friends.DeleteFriend(""));
            int total;
            // The friend keeps team 3 because the empty filters moved and deleted nothing.
            Assert.Equal(3, friends.GetFriendDataTable(1, 10, "username='" + user + "'", "id", out total).Rows[0]["team"]);
        }
    }
}
