/*
 * Tests the notice list: publishing with a sender, auditor, optional category and readers, then
 * opening, listing, filtering, reading, acknowledging and withdrawing. A Publish helper builds a
 * notice with a Guid id and asserts that publishing succeeds. Lists are queried with a user id, a
 * NoticeMessageType and a reversed flag, optionally with title, sender and audit-state filters;
 * each result carries its matching flags in Kind. Read receipts are checked through a separate
 * receipt list, and the OnReadMsg and OnReMsg events are hooked to observe or change what ReadMsg
 * and ReMsg do.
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
    public class NoticeTests
    {
        /// <summary>
        /// A fresh instance per test keeps the event handlers added in one test from firing in
        /// another.
        /// </summary>
        private readonly Msg_TZList notices = new Msg_TZList();

        /// <summary>
        /// The auditor is passed as a user id string, not a user object; null leaves the notice
        /// without one.
        /// </summary>
        private Msg_TZ Publish(Msg_XXYH sender, string auditor, string title, params Msg_XXYH[] readers)
        {
            Msg_TZ notice = new Msg_TZ(Guid.NewGuid().ToString(), title, "content", 0);
            notice.Sender = sender;
            notice.Auditor = auditor;
            foreach (Msg_XXYH reader in readers)
            {
                notice.Readers.Add(reader);
            }
            Assert.True(notices.Publish(notice));
            return notice;
        }

        private static string[] Ids(IList<Msg_TZ> list)
        {
            return list.Select(n => n.Id).ToArray();
        }

        [Fact]
        public void A_published_notice_opens_with_or_without_its_readers_and_updates()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), auditor = DbFixture.NewUser("Auditor");
            Msg_XXYH first = DbFixture.NewUser("First"), second = DbFixture.NewUser("Second");
            Msg_TZFL category = new Msg_TZFL { CategoryId = DbFixture.NewId(), CategoryName = "Office" };
            // Save with true adds the category as a new row.
            new Msg_TZFLList().Save(category, true);
            Msg_TZ older = Publish(sender, auditor.UserId, "Older", first);
            Msg_TZ notice = new Msg_TZ(Guid.NewGuid().ToString(), "Holiday", "closed on Friday", 0);
            notice.Category = category;
            notice.Sender = sender;
            notice.Auditor = auditor.UserId;
            // Setting the modified time one minute after the older notice makes the newest-first
            // order of GetList testable.
            notice.ModifiedTime = older.ModifiedTime.AddMinutes(1);
            notice.Readers.Add(first);
            notice.Readers.Add(second);
            Assert.True(notices.Publish(notice));

            Msg_TZ opened = notices.GetById(notice.Id);
            Assert.Equal("Office", opened.Category.CategoryName);
            Assert.Equal("Sender", opened.Sender.UserName);
            Assert.Equal(new[] { first.UserId, second.UserId }.OrderBy(s => s),
                opened.Readers.Select(r => r.UserId).OrderBy(s => s));
            // With false the readers are not loaded, so counting them after the session has closed
            // throws.
            Assert.Throws<LazyInitializationException>(() => notices.GetById(notice.Id, false).Readers.Count);

            string[] all = Ids(notices.GetList());
            // GetList without arguments orders by modified time, newest first, so the later notice
            // comes before the older one.
            Assert.True(Array.IndexOf(all, notice.Id) < Array.IndexOf(all, older.Id));
            // GetGLList returns notices for their sender and their auditor, both notices here, but
            // nothing for a plain reader.
            Assert.Equal(new[] { notice.Id, older.Id }.OrderBy(s => s), Ids(notices.GetGLList(sender.UserId)).OrderBy(s => s));
            Assert.Equal(2, notices.GetGLList(auditor.UserId).Count);
            Assert.Empty(notices.GetGLList(first.UserId));

            opened.Title = "Holiday moved";
            Assert.True(notices.Save(opened, false));
            Assert.Equal("Holiday moved", notices.GetById(notice.Id).Title);
            // Updating with Save(opened, false) leaves the reader set unchanged at two.
            Assert.Equal(2, notices.GetById(notice.Id).Readers.Count);
        }

        [Fact]
        public void A_users_notices_by_message_type_carry_the_functions_flags()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), reader = DbFixture.NewUser("Reader");
            Msg_TZ acknowledged = Publish(sender, null, "Acknowledged", reader);
            Msg_TZ waiting = Publish(sender, null, "Waiting", reader);
            // Acknowledging through ReMsg without a prior ReadMsg is enough to put the notice in
            // the reader's Readed list.
            notices.ReMsg(acknowledged.Id, reader.UserId);

            Msg_TZ readed = Assert.Single(notices.GetList(reader.UserId, NoticeMessageType.Readed, false));
            Assert.Equal(acknowledged.Id, readed.Id);
            // Kind holds every flag the notice matches for this user; both were published today,
            // so Today is set alongside Readed.
            Assert.Equal((int)(NoticeMessageType.Readed | NoticeMessageType.Today), readed.Kind);
            // With reversed set to true, the list holds the notices that do not match the type,
            // here the one not yet acknowledged.
            Msg_TZ unread = Assert.Single(notices.GetList(reader.UserId, NoticeMessageType.Readed, true));
            Assert.Equal(waiting.Id, unread.Id);
            Assert.Equal((int)NoticeMessageType.Today, unread.Kind);
        }

        [Fact]
        public void Each_message_type_keeps_its_flag_and_the_reversed_list_the_rest()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), auditor = DbFixture.NewUser("Auditor");
            Msg_XXYH reader = DbFixture.NewUser("Reader");
            Msg_TZ today = Publish(sender, auditor.UserId, "Today", reader);
            Msg_TZ old = new Msg_TZ(Guid.NewGuid().ToString(), "Old", "content", 0);
            old.Sender = sender;
            old.Auditor = auditor.UserId;
            // A start two days back and AuditStatus 1 keep this notice out of Today and put it in
            // the auditor's Audit list.
            old.StartTime = DateTime.Now.AddDays(-2);
            old.AuditStatus = 1;
            old.Readers.Add(reader);
            notices.Publish(old);

            Assert.Equal(new[] { today.Id, old.Id }.OrderBy(s => s),
                Ids(notices.GetList(reader.UserId, NoticeMessageType.All, false)).OrderBy(s => s));
            Assert.Equal(new[] { today.Id }, Ids(notices.GetList(reader.UserId, NoticeMessageType.Today, false)));
            Assert.Equal(new[] { old.Id }, Ids(notices.GetList(reader.UserId, NoticeMessageType.Today, true)));
            Assert.Equal(new[] { old.Id }, Ids(notices.GetList(auditor.UserId, NoticeMessageType.Audit, false)));
            Assert.Equal(new[] { today.Id }, Ids(notices.GetList(auditor.UserId, NoticeMessageType.Audit, true)));
            // MyAudit and MyMsg return both notices for the auditor and sender respectively, and
            // their reversed forms return nothing.
            Assert.Equal(2, notices.GetList(auditor.UserId, NoticeMessageType.MyAudit, false).Count);
            Assert.Empty(notices.GetList(auditor.UserId, NoticeMessageType.MyAudit, true));
            Assert.Equal(2, notices.GetList(sender.UserId, NoticeMessageType.MyMsg, false).Count);
            Assert.Empty(notices.GetList(sender.UserId, NoticeMessageType.MyMsg, true));
            Assert.Empty(notices.GetList(reader.UserId, NoticeMessageType.MyMsg, false));
            // The expected Kind is written as the raw sum 4 + 16 rather than named flags.
            Assert.Equal(4 + 16, notices.GetList(auditor.UserId, NoticeMessageType.Audit, false)[0].Kind);
        }

        [Fact]
        public void The_filtered_list_matches_title_and_sender_in_part_and_the_audit_state()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender"), reader = DbFixture.NewUser("Reader");
            Msg_TZ budget = Publish(sender, null, "Budget for May", reader);
            Msg_TZ party = new Msg_TZ(Guid.NewGuid().ToString(), "Party", "content", 0);
            party.Sender = DbFixture.NewUser("Other");
            party.AuditStatus = 1;
            party.Readers.Add(reader);
            notices.Publish(party);
            string user = reader.UserId;

            // The optional filters are title part, sender id part and audit state; null filters
            // are ignored and audit state 2 keeps notices of either state.
            Assert.Equal(2, notices.GetList(user, NoticeMessageType.All, false, null, null, 2).Count);
            // Title matching is by part: "get for" lies inside "Budget for May" but not in
            // "Party".
            Assert.Equal(new[] { budget.Id }, Ids(notices.GetList(user, NoticeMessageType.All, false, "get for", null, 2)));
            Assert.Equal(new[] { budget.Id },
                Ids(notices.GetList(user, NoticeMessageType.All, false, null, sender.UserId.Substring(3, 6), 2)));
            // Audit state 1 keeps only the party notice, the one published with AuditStatus 1.
            Assert.Equal(new[] { party.Id }, Ids(notices.GetList(user, NoticeMessageType.All, false, null, null, 1)));
            Assert.Equal(new[] { budget.Id }, Ids(notices.GetList(user, NoticeMessageType.Today, false, null, null, 0)));
            // Filters combine with the type: the only Budget notice is from today, so the reversed
            // Today list filtered by that title is empty.
            Assert.Empty(notices.GetList(user, NoticeMessageType.Today, true, "Budget", null, 2));
        }

        [Fact]
        public void Reading_writes_one_receipt_and_acknowledging_turns_it_to_read()
        {
            Msg_XXYH sender = DbFixture.NewUser("Sender");
            Msg_XXYH reader = DbFixture.NewUser("Reader"), other = DbFixture.NewUser("Other");
            Msg_TZ notice = Publish(sender, null, "Fire drill", reader, other);
            Msg_TZHZList receipts = new Msg_TZHZList();
            Msg_TZ raised = null;
            // The handler keeps the notice passed to OnReadMsg so the test can check it is the
            // same object ReadMsg returns.
            notices.OnReadMsg += msg => raised = msg;

            Msg_TZ read = notices.ReadMsg(notice.Id, reader.UserId);
            Assert.Equal(notice.Id, read.Id);
            Assert.Same(read, raised);
            // A second read by the same user writes no second receipt, as the single-receipt check
            // below confirms.
            notices.ReadMsg(notice.Id, reader.UserId);
            Assert.True(receipts.Exists(notice.Id, reader.UserId));
            NoticeReply receipt = receipts.GetAutoHZ(notice.Id, reader.UserId);
            Assert.Equal(0, receipt.SFYY);
            Assert.Single(receipts.GetList(), r => r.TZBH == notice.Id);
            // GetList with a notice id lists only acknowledged receipts, so it is empty before any
            // ReMsg.
            Assert.Empty(receipts.GetList(notice.Id, null));

            // OnReMsg receives the receipt before it is stored, so the handler can fill in its
            // content.
            notices.OnReMsg += (string msgid, NoticeReply remsg, ref bool cancel) => remsg.HZNR = "seen " + msgid;
            Assert.True(notices.ReMsg(notice.Id, reader.UserId));
            // A user who never called ReadMsg can still acknowledge; that adds a receipt, making
            // two acknowledged ones below.
            Assert.True(notices.ReMsg(notice.Id, other.UserId));
            // GetAutoHZ returns only unacknowledged receipts, so it gives null once the reader has
            // acknowledged.
            Assert.Null(receipts.GetAutoHZ(notice.Id, reader.UserId));
            NoticeReply acknowledged = Assert.Single(receipts.GetList(notice.Id, reader.UserId));
            // Acknowledging updates the receipt written by ReadMsg rather than adding one: the
            // code BH is unchanged.
            Assert.Equal(receipt.BH, acknowledged.BH);
            Assert.Equal("seen " + notice.Id, acknowledged.HZNR);
            Assert.Equal(reader.UserId, acknowledged.HZR.UserId);
            Assert.Equal(2, receipts.GetList(notice.Id, null).Count);

            acknowledged.HZNR = "changed";
            Assert.True(receipts.Save(acknowledged, false));
            Assert.Equal("changed", receipts.GetById(receipt.BH).HZNR);
        }

        [Fact]
        public void A_cancelled_acknowledgement_returns_false_and_writes_nothing()
        {
            Msg_XXYH reader = DbFixture.NewUser("Reader");
            Msg_TZ notice = Publish(DbFixture.NewUser("Sender"), null, "Quiet", reader);
            // Setting cancel in the handler makes ReMsg return false and store nothing.
            notices.OnReMsg += (string msgid, NoticeReply remsg, ref bool cancel) => cancel = true;

            Assert.False(notices.ReMsg(notice.Id, reader.UserId));
            Assert.False(new Msg_TZHZList().Exists(notice.Id, reader.UserId));
            notices.ReadMsg(notice.Id, reader.UserId);
            // After a read the receipt exists, but the cancelled acknowledgement leaves its SFYY
            // flag at 0.
            Assert.False(notices.ReMsg(notice.Id, reader.UserId));
            Assert.Equal(0, new Msg_TZHZList().GetAutoHZ(notice.Id, reader.UserId).SFYY);
        }

        [Fact]
        public void Withdrawing_a_notice_sends_a_system_message_to_its_readers_and_deletes_it()
        {
            Msg_XXYH sender = DbFixture.NewUser("Wang Wei");
            Msg_XXYH first = DbFixture.NewUser("First"), second = DbFixture.NewUser("Second");
            // A generated code in the title lets the test pick out its own system message among
            // all stored ones.
            string title = "Picnic " + DbFixture.NewCode();
            Msg_TZ notice = Publish(sender, null, title, first, second);

            // Cancel deletes the notice and sends a system message to each of its readers.
            Assert.True(notices.Cancel(notices.GetById(notice.Id)));

            Assert.Null(notices.GetById(notice.Id));
            Assert.Empty(notices.GetList(first.UserId, NoticeMessageType.All, false));
            Msg_XTXXList messages = new Msg_XTXXList();
            Msg_XTXX message = Assert.Single(messages.GetList(), m => m.Content.Contains(title));
            // The withdrawal message uses system message kind 1, whose name becomes the title and
            // whose description is formatted with the notice title and the sender name.
            Assert.Equal(1, message.Kind.KindId);
            Assert.Equal(message.Kind.KindName, message.Title);
            Assert.Equal(string.Format(message.Kind.KindDescription, title, "Wang Wei"), message.Content);
            Msg_XTXX fetched = messages.GetById(message.Id);
            Assert.Equal(new[] { first.UserId, second.UserId }.OrderBy(s => s),
                fetched.Readers.Select(r => r.UserId).OrderBy(s => s));

            // A notice with no sender cannot be described; the failed withdrawal closes its session.
            Msg_TZ unsent = Publish(null, null, "Unsent", first);
            // Session statistics are turned on only around the failing call so the
            // open-minus-closed count can be compared before and after it.
            NHibernate.Stat.IStatistics statistics = BllFactory.SessionFactory.Statistics;
            statistics.IsStatisticsEnabled = true;
            try
            {
                long open = statistics.SessionOpenCount - statistics.SessionCloseCount;
                Assert.Throws<NullReferenceException>(() => notices.Cancel(notices.GetById(unsent.Id)));
                Assert.Equal(open, statistics.SessionOpenCount - statistics.SessionCloseCount);
            }
            finally
            {
                statistics.IsStatisticsEnabled = false;
            }
            // Because the withdrawal threw, the notice stays stored.
            Assert.NotNull(notices.GetById(unsent.Id));
        }
    }
}
