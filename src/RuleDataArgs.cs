using System;

namespace NGSMSView
{
    public class RuleDataArgs : EventArgs
    {

        private int _rule_link;
        private int _rule_id;

        /// <summary>
        /// The order is id first, then link, the reverse of how the fields are stored.
        /// </summary>
        public RuleDataArgs(int rule_id, int rule_link)
        {
            _rule_link = rule_link;
            _rule_id = rule_id;
        }

        /// <summary>
        /// The rule that is attached with this data
        /// </summary>
        /// <returns></returns>
        public int LinkID()
        {
            return _rule_link;
        }

        /// <summary>
        /// The rule_id for this particular rule
        /// </summary>
        /// <returns></returns>
        public int RuleID()
        {
            return _rule_id;
        }
    }
}
