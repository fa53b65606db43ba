namespace CMS.DataCom
{
    /// <summary>
    /// Class representing an identity of contact which allows for its searching and matching.
    /// </summary>
    public sealed class ContactIdentity
    {
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        public string FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        public string LastName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        public string Email
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the company name.
        /// </summary>
        public string CompanyName
        {
            get;
            // Search and match identity for a contact; a null property means no value was
            // supplied.
            set;
        }

        /// <summary>
        /// Creates contact filter from identity.
        /// </summary>
        /// <returns>Contact filter.</returns>
        public ContactFilter CreateFilter()
        {
            // Only non-empty values go into the filter, so the filter has no more criteria than
            // the identity has values.
            var filter = new ContactFilter();
            
            if (!string.IsNullOrEmpty(FirstName))
            {
                filter.FirstName = FirstName;
            }

            if (!string.IsNullOrEmpty(LastName))
            {
                filter.LastName = LastName;
            }

            if (!string.IsNullOrEmpty(Email))
            {
                filter.Email = Email;
            }

            if (!string.IsNullOrEmpty(CompanyName))
            {
                filter.CompanyName = CompanyName;
            }

            return filter;
        }

        /// <summary>
        /// Determines whether the specified DataCom contact identity is equal to this instance based on its existing properties.
        /// </summary>
        /// <param name="other">DataCom contact identity to compare with this instance.</param>
        /// <returns><c>true</c> if DataCom contact identity is equal to this instance; otherwise, <c>false</c>.</returns>
        public bool EqualsInExistingProperties(ContactIdentity other)
        {
            // Only properties set on this instance are compared, and each one must match exactly
            // (case-sensitive). An identity with nothing set equals any other identity. For
            // example, this side's FirstName "Jan" with other properties null matches any other
            // identity whose FirstName is "Jan", whatever its other values are.
            bool equals = true;

            if (CompanyName != null)
            {
                equals &= CompanyName == other.CompanyName;
            }

            if (LastName != null)
            {
                equals &= LastName == other.LastName;
            }

            if (FirstName != null)
            {
                equals &= FirstName == other.FirstName;
            }

            if (Email != null)
            {
                equals &= Email == other.Email;
            }

            return equals;
        }
        
        /// <summary>
        /// Creates implicitly contact's identity.
        /// </summary>
        /// <param name="contact">DataCom contact.</param>
        /// <returns>Contact's identity.</returns>
        public static implicit operator ContactIdentity(Contact contact)
        {
            // Service contacts convert implicitly, with empty strings turned into null, so they
            // can be compared with EqualsInExistingProperties directly.
            var identity = new ContactIdentity();

            if (!string.IsNullOrEmpty(contact.Email))
            {
                identity.Email = contact.Email;
            }

            if (!string.IsNullOrEmpty(contact.FirstName))
            {
                identity.FirstName = contact.FirstName;
            }

            if (!string.IsNullOrEmpty(contact.LastName))
            {
                identity.LastName = contact.LastName;
            }

            if (!string.IsNullOrEmpty(contact.CompanyName))
            {
                identity.CompanyName = contact.CompanyName;
            }

            return identity;
        }
    }
}
