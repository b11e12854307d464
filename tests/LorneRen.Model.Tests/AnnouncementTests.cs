/*
 * Exercises the announcement list end to end against the shared database: a local Publish helper
 * stores an announcement with a fresh sender and optional categories, then each test reads it back
 * through the list's query methods. The first test covers loading with and without the category
 * collection, filtering by audit state, update and delete. The second checks that read records are
 * kept once per user and announcement, from both the announcement list and the read list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorneRen.Model;
using NHibernate;
using Xunit;

namespace LorneRen.Model.Tests
{
    [Collection("db")]
    public class AnnouncementTests
    {
        /// <summary>
        /// xUnit builds a new test class instance for each test, so this list object is never
        /// shared between the two tests.
        /// </summary>
        private readonly Msg_GGList announcements = new Msg_GGList();

        /// <summary>
        /// Each call makes a Guid code and a new sender user, so repeated runs against the same
        /// database never collide; the assertion makes every helper call fail the test if
        /// publishing returns false.
        /// </summary>
        private Msg_GG Publish(string title, int shzt, DateTime fbsj, params Msg_GGFL[] categories)
        {
            Msg_GG item = new Msg_GG { GGBH = Guid.NewGuid().ToString(), BT = title, NR = "content", SHZT = shzt, FBSJ = fbsj };
            item.FBR = DbFixture.NewUser("Sender");
            foreach (Msg_GGFL category in categories)
            {
                item.GGLX.Add(category);
            }
            Assert.True(announcements.Publish(item));
            return item;
        }

        private static string[] Ids(IList<Msg_GG> list)
        {
            return list.Select(g => g.GGBH).ToArray();
        }

        [Fact]
        public void Announcements_are_published_listed_by_audit_state_updated_and_deleted()
        {
            Msg_GGFL hr = new Msg_GGFL { CategoryCode = DbFixture.NewId(), CategoryName = "HR" };
            Msg_GGFL it = new Msg_GGFL { CategoryCode = DbFixture.NewId(), CategoryName = "IT" };
            DbFixture.Insert(hr);
            DbFixture.Insert(it);
            // The audited item is given a publish time one minute ahead, so the newest-first
            // ordering checked below has a clear winner over the pending one.
            Msg_GG audited = Publish("Audited", 1, DateTime.Now.AddMinutes(1), hr, it);
            Msg_GG pending = Publish("Pending", 0, DateTime.Now);

            Msg_GG opened = announcements.GetById(audited.GGBH);
            Assert.Equal("Sender", opened.FBR.UserName);
            Assert.Equal(new[] { "HR", "IT" }, opened.GGLX.Select(c => c.CategoryName).OrderBy(s => s));
            // With false as the second argument the categories are not loaded, so touching GGLX
            // after the call has returned throws instead of reaching the database.
            Assert.Throws<LazyInitializationException>(() => announcements.GetById(audited.GGBH, false).GGLX.Count);

            // Argument 2 returns items of both audit states; 1 and 0 return only audited or only
            // pending ones, as the next three assertions show.
            string[] all = Ids(announcements.GetList(2));
            Assert.True(Array.IndexOf(all, audited.GGBH) < Array.IndexOf(all, pending.GGBH));
            Assert.Contains(audited.GGBH, Ids(announcements.GetList(1)));
            Assert.DoesNotContain(pending.GGBH, Ids(announcements.GetList(1)));
            Assert.Contains(pending.GGBH, Ids(announcements.GetList(0)));

            opened.BT = "Audited and changed";
            // Save is called with false for a row that already exists, the same way the look-up
            // tests use it for updates.
            Assert.True(announcements.Save(opened, false));
            Assert.Equal("Audited and changed", announcements.GetById(audited.GGBH).BT);
            // After delete, GetById is expected to return null rather than throw.
            Assert.True(announcements.delete(announcements.GetById(audited.GGBH)));
            Assert.Null(announcements.GetById(audited.GGBH));
        }

        [Fact]
        public void A_read_is_recorded_once_for_each_user_and_announcement()
        {
            Msg_GG item = Publish("Read me", 1, DateTime.Now);
            Msg_XXYH reader = DbFixture.NewUser("Reader");
            GG_Read read = new GG_Read { ID = Guid.NewGuid().ToString(), UserCode = reader.UserId, AnnouncementCode = item.GGBH, DateTime = DateTime.Now };
            GG_Read again = new GG_Read { ID = Guid.NewGuid().ToString(), UserCode = reader.UserId, AnnouncementCode = item.GGBH, DateTime = DateTime.Now };

            // The first SaveRead for this user and announcement returns true; the second, with a
            // different ID, returns false and is never stored, so GetById of its ID is null.
            Assert.True(announcements.SaveRead(read, item.GGBH, reader.UserId));
            Assert.False(announcements.SaveRead(again, item.GGBH, reader.UserId));

            Assert.Equal(read.ID, Assert.Single(announcements.GetGG_Readed(item.GGBH)).ID);
            GG_ReadList reads = new GG_ReadList();
            Assert.Equal(read.ID, Assert.Single(reads.GetReadedList(item.GGBH)).ID);
            Assert.Contains(reads.GetList(), r => r.ID == read.ID);
            Assert.Null(reads.GetById(again.ID));
            Assert.Equal(reader.UserId, reads.GetById(read.ID).UserCode);
        }
    }
}
