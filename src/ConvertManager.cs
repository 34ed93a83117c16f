/*
 * Turns a string value into a DateTime; any input that is not a string gives back the default
 * DateTime value instead.
 */
using System;

namespace WELVILIA
{
    class ConvertManager
    {
        public ConvertManager()
        {

        }

        public DateTime GetDateTime(object obj)
        {
            DateTime dt = new DateTime();

            if (obj.GetType() == typeof(string))
            {
                dt = Convert.ToDateTime(obj);
            }

            return dt;
        }
    }
}
