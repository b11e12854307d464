/*
 * Tests the task list: publishing a task with a level, status, category, sender, optional auditor
 * and users, then opening, listing by RWMsgType, filtering, reading, replying, cancelling and the
 * RWZTInit setting that ReadMsg needs. Shared level, category and Done status rows are created
 * once in the static constructor and reused by every test. List calls take a user id, a type and a
 * reversed flag, optionally with title part, sender part, status id and audit state; each result
 * carries its matching flags in XXLX. Replies are checked through the reply list, and the
 * OnReadMsg and OnReMsg events are hooked to observe or change reads and replies.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using LorneRen.Model;
using Xunit;

namespace LorneRen.Model.Tests
{
    [Collection("db")]
    public class TaskTests
    {
        private readonly Msg_RWList tasks = new Msg_RWList();
        /// <summary>
        /// Static rows shared by all tests in the class; their ids come from NewId so they do not
        /// clash with rows from earlier runs.
        /// </summary>
        private static readonly TaskLevel level = new TaskLevel { LevelId = DbFixture.NewId(), LevelName = "Normal" };
        private static readonly Msg_RWFL category = new Msg_RWFL { FLBH = DbFixture.NewId(), FLMC = "Report" };
        private static readonly TaskStatus done = new TaskStatus { StatusId = DbFixture.NewId(), StatusName = "Done" };

        /// <summary>
        /// Constructing DbFixture here starts the data layer before the look-up rows are saved,
        /// since this runs when the class is first used.
        /// </summary>
        static TaskTests()
        {
            new DbFixture();
            new Msg_RWJBList().Save(level, true);
            new Msg_RWFLList().Save(category, true);
            new Msg_RWZTList().Save(done, true);
        }

        private Msg_RW Publish(Msg_XXYH sender, string auditor, string title, params Msg_XXYH[] users)
        {
            Msg_RW task = new Msg_RW { RWBH = Guid.NewGuid().ToString(), BT = title, NR = "content", SHR = auditor };
            task.RWJB = level;
            // Every task helper-published starts in status 1, which must already exist in the
            // database.
            task.RWZT = new Msg_RWZTList().GetById(1);
            task.RWFL = category;
            task.FBR = sender;
            foreach (Msg_XXYH user in users)
            {
                task.Users.Add(user);
            }
            Assert.True(tasks.Publish(task));
            return task;
        }

        private static string[] Ids(IList<Msg_RW> list)
        {
            return list.Select(t => t.RWBH).ToArray();
        }

        [Fact]
        public void A_published_task_opens_with_its_users_updates_and_cancels()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender");
            Msg_XXYH first = DbFixture.NewUser("First"), second = DbFixture.NewUser("Second");
            Msg_RW older = Publish(sender, null, "Older", first);
            Msg_RW task = new Msg_RW { RWBH = Guid.NewGuid().ToString(), BT = "Inventory", RWJB = level, RWFL = category };
            task.RWZT = done;
            task.FBR = sender;
            // The newer modified time puts this task ahead of the older one in the newest-first
            // user list.
            task.XGSJ = older.XGSJ.AddMinutes(1);
            task.Users.Add(first);
            task.Users.Add(second);
            Assert.True(tasks.Publish(task));

            Msg_RW opened = tasks.GetById(task.RWBH);
            // XXLX is 0 on a task fetched by id, as opposed to tasks from a typed list, which
            // carry their matching flags.
            Assert.Equal(0, opened.XXLX);
            Assert.Equal("Normal", opened.RWJB.LevelName);
            Assert.Equal("Done", opened.RWZT.StatusName);
            Assert.Equal("Report", opened.RWFL.FLMC);
            Assert.Equal("Sender", opened.FBR.UserName);
            Assert.Equal(new[] { first.UserId, second.UserId }.OrderBy(s => s),
                opened.Users.Select(u => u.UserId).OrderBy(s => s));
            string[] all = Ids(tasks.GetList(first.UserId));
            // GetList for a user returns the tasks assigned to them, newest first; the second user
            // has only the newer task.
            Assert.True(Array.IndexOf(all, task.RWBH) < Array.IndexOf(all, older.RWBH));
            Assert.Equal(new[] { task.RWBH }, Ids(tasks.GetList(second.UserId)));

            opened.BT = "Inventory of May";
            Assert.True(tasks.Save(opened, false));
            Assert.Equal("Inventory of May", tasks.GetById(task.RWBH).BT);

            Assert.True(tasks.Cancel(tasks.GetById(task.RWBH)));
            // Cancel does not delete the task: it sets SFQX to 1 and keeps its users.
            Assert.Equal(1, tasks.GetById(task.RWBH).SFQX);
            Assert.Equal(2, tasks.GetById(task.RWBH).Users.Count);
            Assert.Equal(new[] { older.RWBH }, Ids(tasks.GetList(first.UserId, RWMsgType.ALL, false)));
            // A cancelled task also drops out of its user's ALL list and its sender's MyMsg list;
            // -1 and 2 are the status and audit-state values that keep any status and either audit
            // state.
            Assert.DoesNotContain(task.RWBH, Ids(tasks.GetList(sender.UserId, RWMsgType.MyMsg, false, null, null, -1, 2)));
        }

        [Fact]
        public void A_users_tasks_by_type_carry_the_functions_flags()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), user = DbFixture.NewUser("User");
            Msg_RW replied = Publish(sender, null, "Replied", user);
            Msg_RW waiting = Publish(sender, null, "Waiting", user);
            tasks.ReadMsg(replied.RWBH, user.UserId);
            // Unlike notices, the test reads the task before replying, and that pair puts it in
            // the user's Readed list.
            tasks.ReMsg(replied.RWBH, user.UserId);

            Msg_RW readed = Assert.Single(tasks.GetList(user.UserId, RWMsgType.Readed, false));
            Assert.Equal(replied.RWBH, readed.RWBH);
            // The replied task was published today, so its XXLX carries Today as well as Readed.
            Assert.Equal((int)(RWMsgType.Readed | RWMsgType.Today), readed.XXLX);
            Msg_RW unread = Assert.Single(tasks.GetList(user.UserId, RWMsgType.Readed, true));
            Assert.Equal(waiting.RWBH, unread.RWBH);
            Assert.Equal((int)RWMsgType.Today, unread.XXLX);
        }

        [Fact]
        public void Each_task_type_keeps_its_flag_and_the_reversed_list_the_rest()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), auditor = DbFixture.NewUser("Auditor");
            Msg_XXYH user = DbFixture.NewUser("User");
            Msg_RW today = Publish(sender, auditor.UserId, "Today", user);
            Msg_RW old = new Msg_RW { RWBH = Guid.NewGuid().ToString(), BT = "Old", RWJB = level, RWFL = category };
            old.RWZT = done;
            old.FBR = sender;
            old.SHR = auditor.UserId;
            old.KSSJ = DateTime.Now.AddDays(-2);
            // SHZT 1 with a start two days back keeps this task out of Today and puts it in the
            // auditor's Audit list.
            old.SHZT = 1;
            old.Users.Add(user);
            tasks.Publish(old);

            Assert.Equal(2, tasks.GetList(user.UserId, RWMsgType.ALL, false).Count);
            Assert.Equal(new[] { today.RWBH }, Ids(tasks.GetList(user.UserId, RWMsgType.Today, false)));
            Assert.Equal(new[] { old.RWBH }, Ids(tasks.GetList(user.UserId, RWMsgType.Today, true)));
            Assert.Equal(new[] { old.RWBH }, Ids(tasks.GetList(auditor.UserId, RWMsgType.Audit, false)));
            Assert.Equal(new[] { today.RWBH }, Ids(tasks.GetList(auditor.UserId, RWMsgType.Audit, true)));
            Assert.Equal(2, tasks.GetList(auditor.UserId, RWMsgType.MyAudit, false).Count);
            Assert.Empty(tasks.GetList(auditor.UserId, RWMsgType.MyAudit, true));
            Assert.Equal(2, tasks.GetList(sender.UserId, RWMsgType.MyMsg, false).Count);
            Assert.Empty(tasks.GetList(sender.UserId, RWMsgType.MyMsg, true));
            // The expected XXLX is written as the raw sum 4 + 16 rather than named flags.
            Assert.Equal(4 + 16, tasks.GetList(auditor.UserId, RWMsgType.Audit, false)[0].XXLX);
        }

        [Fact]
        public void The_filtered_list_matches_title_sender_status_and_audit_state()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), user = DbFixture.NewUser("User");
            Msg_RW budget = Publish(sender, null, "Budget for May", user);
            Msg_RW party = new Msg_RW { RWBH = Guid.NewGuid().ToString(), BT = "Party", RWJB = level, RWFL = category };
            party.RWZT = done;
            party.FBR = DbFixture.NewUser("Other");
            party.SHZT = 1;
            party.Users.Add(user);
            tasks.Publish(party);
            string id = user.UserId;

            // With status -1 and audit state 2, the title and sender filters are null, so both
            // tasks are returned.
            Assert.Equal(2, tasks.GetList(id, RWMsgType.ALL, false, null, null, -1, 2).Count);
            Assert.Equal(new[] { budget.RWBH }, Ids(tasks.GetList(id, RWMsgType.ALL, false, "get for", null, -1, 2)));
            // A six-character slice from inside the sender's id matches, so the sender filter
            // matches in part.
            Assert.Equal(new[] { budget.RWBH },
                Ids(tasks.GetList(id, RWMsgType.ALL, false, null, sender.UserId.Substring(3, 6), -1, 2)));
            // Filtering on the Done status id keeps only the party task; the budget task is still
            // in status 1.
            Assert.Equal(new[] { party.RWBH }, Ids(tasks.GetList(id, RWMsgType.ALL, false, null, null, done.StatusId, 2)));
            Assert.Equal(new[] { party.RWBH }, Ids(tasks.GetList(id, RWMsgType.ALL, false, null, null, -1, 1)));
            // Reversed Readed gives tasks not yet replied to; status 1 and audit state 0 then
            // leave only the budget task.
            Assert.Equal(new[] { budget.RWBH }, Ids(tasks.GetList(id, RWMsgType.Readed, true, null, null, 1, 0)));
        }

        [Fact]
        public void Reading_writes_one_reply_with_the_initial_status_and_replying_marks_it_read()
        {
            Msg_XXYH user = DbFixture.NewUser("User"), other = DbFixture.NewUser("Other");
            Msg_RW task = Publish(DbFixture.NewUser("Sender"), null, "Stocktake", user, other);
            Msg_RWHZList replies = new Msg_RWHZList();
            Msg_RW raised = null;
            // The handler keeps the task passed to OnReadMsg so the test can confirm it is the
            // object ReadMsg returns.
            tasks.OnReadMsg += msg => raised = msg;

            Msg_RW read = tasks.ReadMsg(task.RWBH, user.UserId);
            Assert.Equal(task.RWBH, read.RWBH);
            Assert.Same(read, raised);
            // A second read by the same user writes no second reply, as the single-reply check
            // below confirms.
            tasks.ReadMsg(task.RWBH, user.UserId);
            Assert.True(replies.Exists(task.RWBH, user.UserId));
            TaskReply reply = replies.GetAutoHZ(task.RWBH, user.UserId);
            // The reply written by ReadMsg is unread (ReadFlag 0) and takes status 1, the RWZTInit
            // value this run's config holds.
            Assert.Equal(0, reply.ReadFlag);
            Assert.Equal(1, reply.Status.StatusId);
            Assert.Single(replies.GetList(), r => r.TaskCode == task.RWBH);
            // GetList with a task id lists only replied ones, so it is empty before any ReMsg.
            Assert.Empty(replies.GetList(task.RWBH, null));

            // OnReMsg receives the reply before it is stored, so the handler can set its content
            // and move it to Done.
            tasks.OnReMsg += (string msgid, TaskReply remsg, ref bool cancel) =>
            {
                remsg.ReplyContent = "done " + msgid;
                remsg.Status = done;
            };
            Assert.True(tasks.ReMsg(task.RWBH, user.UserId));
            // A user who never read the task can still reply; that adds a reply, making two for
            // the task below.
            Assert.True(tasks.ReMsg(task.RWBH, other.UserId));
            Assert.Null(replies.GetAutoHZ(task.RWBH, user.UserId));
            TaskReply replied = Assert.Single(replies.GetList(task.RWBH, user.UserId));
            // Replying updates the reply that ReadMsg wrote, so its Code is unchanged and
            // GetAutoHZ no longer finds an unreplied one.
            Assert.Equal(reply.Code, replied.Code);
            Assert.Equal("done " + task.RWBH, replied.ReplyContent);
            Assert.Equal("Done", replied.Status.StatusName);
            Assert.Equal(2, replies.GetList(task.RWBH, null).Count);

            replied.Remark = "checked";
            Assert.True(replies.Save(replied, false));
            Assert.Equal("checked", replies.GetById(reply.Code).Remark);
        }

        [Fact]
        public void A_cancelled_reply_returns_false_and_writes_nothing()
        {
            Msg_XXYH user = DbFixture.NewUser("User");
            Msg_RW task = Publish(DbFixture.NewUser("Sender"), null, "Quiet", user);
            // Setting cancel in the handler makes ReMsg return false and store nothing, before or
            // after a read.
            tasks.OnReMsg += (string msgid, TaskReply remsg, ref bool cancel) => cancel = true;

            Assert.False(tasks.ReMsg(task.RWBH, user.UserId));
            Assert.False(new Msg_RWHZList().Exists(task.RWBH, user.UserId));
            tasks.ReadMsg(task.RWBH, user.UserId);
            Assert.False(tasks.ReMsg(task.RWBH, user.UserId));
            Assert.Equal(0, new Msg_RWHZList().GetAutoHZ(task.RWBH, user.UserId).ReadFlag);
        }

        [Fact]
        public void Reading_without_the_RWZTInit_setting_throws_its_own_message()
        {
            Msg_XXYH user = DbFixture.NewUser("User");
            Msg_RW task = Publish(DbFixture.NewUser("Sender"), null, "Unset", user);
            // The test removes RWZTInit from the test host's own config file and reloads the
            // section so ReadMsg sees it gone.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("RWZTInit");
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
            try
            {
                Exception error = Assert.Throws<Exception>(() => tasks.ReadMsg(task.RWBH, user.UserId));
                // The error message quotes the setting line to add, with value 1.
                Assert.Contains("<add key='RWZTInit' value='1' />", error.Message);
                // Without the setting, no reply is written for the read.
                Assert.False(new Msg_RWHZList().Exists(task.RWBH, user.UserId));
            }
            finally
            {
                // The finally block writes RWZTInit back with value 1 and reloads it, the value
                // the reply test expects as the initial status.
                config.AppSettings.Settings.Add("RWZTInit", "1");
                config.Save();
                ConfigurationManager.RefreshSection("appSettings");
            }
        }
    }
}
