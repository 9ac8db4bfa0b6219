/*
 * Plain data holder for one customer, in which each property reads and writes its own private
 * field with no checks. It is the row type of the repository, the model bound by
 * HomeController.Create and the type that CustomerValidator checks.
 */
using System;

namespace MvcJqGridTest.Models
{
    public class Customer
    {
        private int _customerID;
        private string _firstName;
        private string _lastName;
        private string _companyName;
        private string _emailAddress;
        private DateTime _modifiedDate;
        private string _phone;

        /// <summary>
        /// CustomerID and ModifiedDate are value types, so when unset they hold 0 and
        /// DateTime.MinValue instead of null.
        /// </summary>
        public int CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }
        public string EmailAddress
        {
            get { return _emailAddress; }
            set { _emailAddress = value; }
        }
        public DateTime ModifiedDate
        {
            get { return _modifiedDate; }
            set { _modifiedDate = value; }
        }
        public string Phone
        {
            get { return _phone; }
            set { _phone = value; }
        }

    }
}
