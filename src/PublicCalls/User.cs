/*
 * Holds process-wide session values as static properties, so any form can read what another form
 * stored. Each property is a plain get and set over its own private static field, with no
 * validation, parsing or defaulting. Every value is null until something assigns it, and a later
 * assignment simply overwrites the earlier one. Nothing synchronizes access, so concurrent writers
 * from different threads would race on the same field.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace WELVILIA
{
    static class User
    {
        /// <summary>
        /// Backing fields are shared by the whole process rather than per instance, because the
        /// class is static.
        /// </summary>
        private static string m_Name;
        private static string m_CompanyName;
        private static string m_CompanyBossName;
        private static string m_CompanyPhoneNumber;
        private static string m_CompanyOfficerName;
        private static string m_CompanyOfficerPhoneNumber;
        private static string m_LoginID;
        private static string m_LoginPW;

        private static string m_CustomerID;
        private static string m_RALDAVO_CustomerID;
        private static string m_RALDAVO_SalesMan;

        /// <summary>
        /// Kept as a string, so any code needing a numeric interval must parse it and handle null
        /// or non-numeric text.
        /// </summary>
        private static string m_TimeInterval;


        /// <summary>
        /// Every property below follows this same pattern: the setter stores the value unchanged
        /// and the getter returns the stored value.
        /// </summary>
        public static string Name
        {
            set { m_Name = value; }
            get { return m_Name; }
        }

        public static string CompanyName
        {
            set { m_CompanyName = value; }
            get { return m_CompanyName; }
        }

        public static string CompanyBossName
        {
            set { m_CompanyBossName = value; }
            get { return m_CompanyBossName; }
        }

        public static string CompanyPhoneNumber
        {
            set { m_CompanyPhoneNumber = value; }
            get { return m_CompanyPhoneNumber; }
        }

        public static string CompanyOfficerName
        {
            set { m_CompanyOfficerName = value; }
            get { return m_CompanyOfficerName; }
        }

        public static string CompanyOfficerPhoneNumber
        {
            set { m_CompanyOfficerPhoneNumber = value; }
            get { return m_CompanyOfficerPhoneNumber; }
        }

        public static string LoginID
        {
            set { m_LoginID = value; }
            get { return m_LoginID; }
        }

        public static string LoginPW
        {
            set { m_LoginPW = value; }
            get { return m_LoginPW; }
        }

        public static string CustomerID
        {
            set { m_CustomerID = value; }
            get { return m_CustomerID; }
        }

        public static string RALDAVO_CustomerID
        {
            set { m_RALDAVO_CustomerID = value; }
            get { return m_RALDAVO_CustomerID; }
        }

        public static string RALDAVO_SalesMan
        {
            set { m_RALDAVO_SalesMan = value; }
            get { return m_RALDAVO_SalesMan; }
        }

        public static string TimeInterval
        {
            set { m_TimeInterval = value; }
            get { return m_TimeInterval; }
        }
    }
}
