/*
 * Tests the user list and the look-up lists against the shared database. Users are saved, fetched
 * by id and searched by parts of their id and name. Each editable look-up list is exercised the
 * same way: Save with true adds a row, Save with false updates it, then GetById and GetList must
 * show the change. System message kinds and announcement categories are only read, so the test
 * checks a stored kind and inserts a category directly through the fixture.
 */
using LorneRen.Model;
using Xunit;

namespace LorneRen.Model.Tests
{
    [Collection("db")]
    public class UserAndLookupTests
    {
        [Fact]
        public void Users_are_saved_listed_fetched_and_searched_by_parts()
        {
            Msg_XXYHList users = new Msg_XXYHList();
            string code = DbFixture.NewCode();
            // Prefixing the generated code gives an id and a name unique to this run, so the part
            // searches below find exactly one user.
            Assert.True(users.Save(new Msg_XXYH("yh" + code, "Zhang " + code, "office")));

            Assert.Contains(users.GetList(), u => u.UserId == "yh" + code);
            Assert.Equal("Zhang " + code, users.GetById("yh" + code).UserName);
            // An unknown id gives null rather than throwing.
            Assert.Null(users.GetById("nobody" + code));

            // The first GetList argument matches part of the id: a six-character slice of the code
            // lies inside "yh" + code.
            Assert.Equal("yh" + code, Assert.Single(users.GetList(code.Substring(2, 6), "")).UserId);
            // The second argument matches part of the name, here its tail.
            Assert.Equal("yh" + code, Assert.Single(users.GetList("", "ng " + code)).UserId);
            // Both parts must match: the code with "Zhang" finds the user, the code with "Li"
            // finds nobody.
            Assert.Single(users.GetList(code, "Zhang"));
            Assert.Empty(users.GetList(code, "Li"));
            // Empty strings for both parts match every user, the same count as the plain list.
            Assert.Equal(users.GetList().Count, users.GetList("", "").Count);
        }

        [Fact]
        public void Look_up_lists_add_update_list_and_fetch()
        {
            Msg_TZFLList categories = new Msg_TZFLList();
            Msg_TZFL category = new Msg_TZFL { CategoryId = DbFixture.NewId(), CategoryName = "Meeting" };
            // Save with true adds the category; the Save with false that follows updates the same
            // row.
            Assert.True(categories.Save(category, true));
            category.CategoryName = "Meetings";
            Assert.True(categories.Save(category, false));
            Assert.Equal("Meetings", categories.GetById(category.CategoryId).CategoryName);
            Assert.Contains(categories.GetList(), c => c.CategoryId == category.CategoryId);

            Msg_XXLXList kinds = new Msg_XXLXList();
            MessageKind kind = new MessageKind { Id = DbFixture.NewId(), KindName = "Notice" };
            Assert.True(kinds.Save(kind, true));
            kind.Remark = "kept";
            Assert.True(kinds.Save(kind, false));
            Assert.Equal("kept", kinds.GetById(kind.Id).Remark);
            Assert.Contains(kinds.GetList(), k => k.Id == kind.Id);

            Msg_RWJBList levels = new Msg_RWJBList();
            TaskLevel level = new TaskLevel { LevelId = DbFixture.NewId(), LevelName = "Low" };
            Assert.True(levels.Save(level, true));
            level.LevelName = "Urgent";
            Assert.True(levels.Save(level, false));
            Assert.Equal("Urgent", levels.GetById(level.LevelId).LevelName);
            Assert.Contains(levels.GetList(), l => l.LevelId == level.LevelId);

            Msg_RWZTList statuses = new Msg_RWZTList();
            TaskStatus status = new TaskStatus { StatusId = DbFixture.NewId(), StatusName = "Open" };
            Assert.True(statuses.Save(status, true));
            status.StatusName = "Done";
            Assert.True(statuses.Save(status, false));
            Assert.Equal("Done", statuses.GetById(status.StatusId).StatusName);
            Assert.Contains(statuses.GetList(), s => s.StatusId == status.StatusId);

            Msg_RWFLList taskCategories = new Msg_RWFLList();
            Msg_RWFL taskCategory = new Msg_RWFL { FLBH = DbFixture.NewId(), FLMC = "Report" };
            Assert.True(taskCategories.Save(taskCategory, true));
            taskCategory.FLMC = "Reports";
            Assert.True(taskCategories.Save(taskCategory, false));
            Assert.Equal("Reports", taskCategories.GetById(taskCategory.FLBH).FLMC);
            Assert.Contains(taskCategories.GetList(), c => c.FLBH == taskCategory.FLBH);

            Msg_XTXXLXList systemKinds = new Msg_XTXXLXList();
            // System message kind 1 must already exist, and its description holds a {0}
            // placeholder for string.Format.
            Assert.Contains("{0}", systemKinds.GetById(1).KindDescription);
            Assert.Contains(systemKinds.GetList(), k => k.KindId == 1);

            Msg_GGFL announcementCategory = new Msg_GGFL { CategoryCode = DbFixture.NewId(), CategoryName = "HR" };
            // The library only reads announcement categories, so this row is written through the
            // fixture's direct session insert.
            DbFixture.Insert(announcementCategory);
            Msg_GGFLList announcementCategories = new Msg_GGFLList();
            Assert.Equal("HR", announcementCategories.GetById(announcementCategory.CategoryCode).CategoryName);
            Assert.Contains(announcementCategories.GetList(), c => c.CategoryCode == announcementCategory.CategoryCode);
        }
    }
}
