/*
 * Base for most models: a response status with message, and a map of named Guid ids so that
 * subclasses can expose id properties backed by one store.
 */
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class ModelBase : BaseResponse
    {
        /// <summary>
        /// The key is the property's name, and only non-empty Guids are stored.
        /// </summary>
        private Dictionary<string, Guid> Ids { get; set; }
        public ModelBase() : base()
        {
            Ids = new Dictionary<string, Guid>();
        }
        public Guid Id { get { return GetId(nameof(Id)); } set { SetId(nameof(Id), value); } }
        /// <summary>
        /// Accepts any value whose text parses as a non-empty Guid and replaces an old entry. Null,
        /// unparsable text and Guid.Empty are ignored, so an id cannot be cleared this way.
        /// </summary>
        internal void SetId(string key, object value)
        {
            if (value != null && Guid.TryParse(Convert.ToString(value), out Guid retVal) && Guid.Empty != retVal)
            {
                if (Ids.ContainsKey(key))
                    Ids.Remove(key);
                Ids.Add(key, retVal);
            }
        }
        internal Guid GetId(string key)
        {
            if (Ids.ContainsKey(key))
                return Ids[key];
            else
                return Guid.Empty;
        }

        /// <summary>
        /// Virtual with an empty body; subclasses may override it.
        /// </summary>
        public virtual void ClearUserData(Guid ProfileId, UserType userType)
        {

        }
    }
    public class BaseResponse
    {
        public BaseResponse()
        {
        }
        public BaseResponse(Status responseStatus, string errorMessage)
        {
            ResponseStatus = responseStatus;
            ErrorMessage = errorMessage;
        }

        public Status ResponseStatus { get; set; }
        public string ErrorMessage { get; set; }
    }
}
