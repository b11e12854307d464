/*
 * Base class for the list classes, giving them insert, update and delete helpers. Each helper runs
 * in a session and transaction of its own and commits before the session closes.
 */
using LorneRen.Model;
using NHibernate;
using NHibernate.Criterion;

namespace LorneRen.Model
{
    public class NHListBase
    {
        #region 私有方法

        /// <summary>
        /// When isAdd is true, session.Save inserts the item; otherwise session.Update writes to a
        /// row that must already exist. Any failure is rolled back and rethrown, so the method
        /// either returns true or throws, and never returns false.
        /// </summary>
        protected bool Save(object item, bool isAdd)
        {
            bool result = false;

            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction trans = session.BeginTransaction();
            try
            {
                if (isAdd)
                {
                    session.Save(item);
                }
                else
                {
                    session.Update(item);
                }
                trans.Commit();
                result = true;
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                session.Close();
                session = null;
                trans = null;
            }
            return result;
        }
        /// <summary>
        /// Deletes the item in its own transaction, with the same rollback-and-rethrow handling as
        /// Save.
        /// </summary>
        protected bool Delete(object item)
        {
            bool result = false;

            ISession session = BllFactory.SessionFactory.OpenSession();
            ITransaction trans = session.BeginTransaction();
            try
            {
                session.Delete(item);
                trans.Commit();
                result = true;
            }
            catch
            {
                trans.Rollback();
                throw;
            }
            finally
            {
                session.Close();
                session = null;
                trans = null;
            }
            return result;
        }

        #endregion
    }
}
