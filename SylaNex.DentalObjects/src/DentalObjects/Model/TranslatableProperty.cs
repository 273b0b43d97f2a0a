/*
 * Resolves a display string for an owner object on demand: the constructor stores the owner and
 * two delegates, and each Translate call builds a key from the owner and asks the translator for
 * it. Value stays null until Translate is first called.
 */
using System;

namespace SylaNex.DentalObjects.Model
{
    public class TranslatableProperty<T>
    {
        private readonly T _owner;
        private readonly Func<T, string> _keyExtractor;
        private readonly Func<T, string> _fallback;

        public TranslatableProperty(T owner, Func<T, string> keyExtractor, Func<T, string> fallback)
        {
            if (owner == null)
            {
                throw new ArgumentNullException(nameof(owner));
            }

            if (keyExtractor == null)
            {
                throw new ArgumentNullException(nameof(keyExtractor));
            }

            this._owner = owner;
            this._keyExtractor = keyExtractor;
            this._fallback = fallback;
        }

        public void Translate(SylaNex.DentalObjects.Utils.ITranslator translator)
        {
            var key = _keyExtractor(_owner);
            Value = translator.TranslateOrNull(key);

            // The fallback delegate is optional; without it, a missing translation leaves Value
            // null.
            if (Value == null && _fallback != null)
            {
                Value = _fallback(_owner);
            }
        }

        public string Value { get; private set; }
    }
}
