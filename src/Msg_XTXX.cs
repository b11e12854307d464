using System;
using System.Collections.Generic;
using Iesi.Collections;

namespace LorneRen.Model
{
    /// <summary>
    /// ФквЊгГЩфЕФvo
    /// </summary>
    public class Msg_XTXX
    {
        private string _bh;
        private string _bt;
        private string _nr;
        private DateTime _fbsj;
        private string _bz;
        private ISet<Msg_XXYH> _readers = new HashSet<Msg_XXYH>();

        private SystemMessageKind _xxlx = new SystemMessageKind();

        public Msg_XTXX() { }

        /// <summary>
        /// ЯћЯЂБрКХ
        /// </summary>
        public string Id
        {
            get { return _bh; }
            set { _bh = value; }
        }
        /// <summary>
        /// ЯћЯЂБъЬт
        /// </summary>
        public string Title
        {
            get { return _bt; }
            set { _bt = value; }
        }
        /// <summary>
        /// ЯћЯЂФкШн
        /// </summary>
        public string Content
        {
            get { return _nr; }
            set { _nr = value; }
        }
        /// <summary>
        /// ЯћЯЂЗЂВМЪБМф
        /// </summary>
        public DateTime PublishTime
        {
            get { return _fbsj; }
            set { _fbsj = value; }
        }
        /// <summary>
        /// БИзЂ
        /// </summary>
        public string Remark
        {
            get { return _bz; }
            set { _bz = value; }
        }

        /// <summary>
        /// ЯћЯЂРраЭ
        /// </summary>
        public SystemMessageKind Kind
        {
            get { return _xxlx; }
            set { _xxlx = value; }
        }

        /// <summary>
        /// ЯћЯЂЖСепОЏБЈЪБРлЛ§ЙЄМЧТМ
        /// </summary>
        public ISet<Msg_XXYH> Readers
        {
            get { return _readers; }
            set { _readers = value; }
        }

    }
}
