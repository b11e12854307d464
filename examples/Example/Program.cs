/*
 * Runs one demonstration: it initializes the factory from the application directory, saves two
 * users, publishes one notice from the first to the second, and prints the reader's list before
 * and after two calls on that notice.
 */
using System;
using System.Collections.Generic;
using LorneRen.Model;

namespace Example
{
    /// <summary>
    /// Publishes a notice from one new user to another and shows it move from the reader's
    /// notices that are not yet acknowledged to the acknowledged ones.
    /// </summary>
    public class Program
    {
        public static void Main()
        {
            BllFactory.InitInstance(AppContext.BaseDirectory);

            Msg_XXYHList users = new Msg_XXYHList();
            // Eight hex characters from a GUID in "N" format make the user ids differ between
            // runs, giving ids like "sender-" plus eight characters.
            string run = Guid.NewGuid().ToString("N").Substring(0, 8);
            Msg_XXYH sender = new Msg_XXYH("sender-" + run, "Li Na", "");
            Msg_XXYH reader = new Msg_XXYH("reader-" + run, "Wang Wei", "");
            users.Save(sender);
            users.Save(reader);

            Msg_TZList notices = new Msg_TZList();
            Msg_TZ notice = new Msg_TZ(Guid.NewGuid().ToString(), "Office closed on Friday", "The office is closed for the holiday.", 0);
            notice.Sender = sender;
            notice.Readers.Add(reader);
            notices.Publish(notice);

            Print("Not yet acknowledged by " + reader.UserName, notices.GetList(reader.UserId, NoticeMessageType.Readed, true));
            // ReadMsg runs before ReMsg for the same notice and reader. Both listings use Readed,
            // and only the final flag changes from true to false.
            notices.ReadMsg(notice.Id, reader.UserId);
            notices.ReMsg(notice.Id, reader.UserId);
            Print("Acknowledged by " + reader.UserName, notices.GetList(reader.UserId, NoticeMessageType.Readed, false));
        }

        private static void Print(string heading, IList<Msg_TZ> list)
        {
            Console.WriteLine(heading + ": " + list.Count);
            foreach (Msg_TZ item in list)
            {
                // A notice with a null Sender would make this line throw.
                Console.WriteLine("  " + item.Title + " from " + item.Sender.UserName + " (flags " + item.Kind + ")");
            }
        }
    }
}
