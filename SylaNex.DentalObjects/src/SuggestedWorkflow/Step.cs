/*
 * One suggested-workflow step whose advice key comes either from a fixed string or from a
 * function, never both; each setter throws if the other is already set. The key is translated for
 * display and also yields an online-help key. The step carries an optional target and an optional
 * condition, which the workflow uses to pick it.
 */
using static DentalConfig.ConfigBase;

using System;

namespace SylaNex.SuggestedWorkflow
{
    public class Step
    {
        private Func<string> _adviceKeyFn = null;
        private string _adviceKey = null;

        public Func<string> AdviceKeyFn
        {
            get
            {
                return _adviceKeyFn;
            }
            set
            {
                if (_adviceKey != null)
                    throw new ArgumentException("Must not set both, HintKey and HintKeyFn.");
                _adviceKeyFn = value;
            }
        }

        public string AdviceKey
        {
            get
            {
                // Once a function is set, it takes precedence and is invoked on every read.
                if (_adviceKeyFn == null)
                    return _adviceKey;
                else
                    return _adviceKeyFn.Invoke();
            }
            set
            {
                if (_adviceKeyFn != null)
                    throw new ArgumentException("Must not set both, HintKey and HintKeyFn.");
                _adviceKey = value;
            }
        }

        public virtual string Advice
        {
            get
            {
                string translated = AdviceKey;
                // translated starts as the key, so the key itself is returned if TryTranslate
                // leaves it unchanged.
                Translation.TryTranslate(AdviceKey, ref translated);
                return translated;
            }
        }

        public string OnlineHelpKey
        {
            get 
            {
                // E.g. key A.B gives A.B.OnlineHelp; a null key gives .OnlineHelp.
                return AdviceKey + ".OnlineHelp";
            }
        }

        public object HintTarget { get; set; }

        public Func<bool> Condition { get; set; }
    }
}
