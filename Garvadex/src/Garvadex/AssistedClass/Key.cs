/*
 * Describes a register function key by its name and an enabled flag. The name is fixed at
 * construction and cannot change later, while Disable can be switched at any time.
 */
using System.Diagnostics;

namespace Garvadex.AssistedClass
{
    public class Key
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Name;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _Disable;

        /// <summary>
        /// Название функциональной клавиши ККМ (25 символов)
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
        }

        /// <summary>
        /// Состояние клавиши - доступно/не доступно для работы
        /// </summary>
        public bool Disable
        {
            get
            {
                return _Disable;
            }
            set
            {
                _Disable = value;
            }
        }

        /// <summary>
        /// Leaves Disable false. Both constructors store the name as given, with no length limit
        /// applied.
        /// </summary>
        public Key()
        {
            this._Name = "КЛАВИША БЕЗ НАЗВАНИЯ";
        }

        public Key(string Name, bool Disable)
        {
            this._Name = Name;
            this.Disable = Disable;
        }
    }
}
