using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace pelteRa
{
    /// <summary>
    /// Session record for a logged-in user; as a struct it is copied on assignment, though the list
    /// inside is shared between copies.
    /// </summary>
    [Serializable]
    public struct LoginStruct
    {
        /// <summary>
        /// Null means the active state is not yet known.
        /// </summary>
        public Nullable<bool> isActive;
        public int sessionId;
        public string UserName;
        public string LoginGroup;
        public DateTime sessionStartDateTime;
        /// <summary>
        /// This stores all forms to which user has access
        /// </summary>
        public List<int> accessableForms;
        public int cid;
        public int fyid;
    }
}
