/*
 * Keeps a fixed in-memory set of 13 customers and serves two queries over it. List builds a lazy
 * LINQ pipeline over that set and adds an optional case-insensitive substring filter on names and
 * another on company. It can then sort by one column, and only at the end runs the query with
 * ToList. Get looks up one customer by id. Each instance builds its own copy of the data when
 * constructed, and the controllers create a new instance per action, so changes a caller makes to
 * the returned objects end with that instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvcJqGridTest.Models
{
    /// <summary>
    /// Holds no state besides the seeded list, and no method here adds, removes or replaces
    /// entries, so every instance starts and stays with the same 13 customers.
    /// </summary>
    public class CustomerRepository
    {
        /// <summary>
        /// The collection initializer seeds the list in order of ID 1 to 13. List keeps this order
        /// when no known sort column is given. With PageSize 10, the unfiltered set fills 2 grid
        /// pages.
        /// </summary>
        private readonly List<Customer> customerData = new List<Customer>
                                                           {
                                                               new Customer
                                                                   {
                                                                       // IDs are unique and run from 1 to 13, so Get's
                                                                       // FirstOrDefault finds at most one match and any id
                                                                       // outside 1..13 finds nothing. Several customers
                                                                       // share the same company, phone and modification
                                                                       // value, so sorts on those columns produce ties.
                                                                       CustomerID = 1,
                                                                       CompanyName = "ABC",
                                                                       EmailAddress = "anna@abc.example",
                                                                       FirstName = "Anna",
                                                                       LastName = "Berger",
                                                                       ModifiedDate = new DateTime(2011, 01, 01),
                                                                       Phone = "123"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 2,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "dalton@def.example",
                                                                       FirstName = "Carlo",
                                                                       LastName = "Dalton",
                                                                       ModifiedDate = new DateTime(2012, 04, 08),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 3,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "fischer@def.example",
                                                                       FirstName = "Emil",
                                                                       LastName = "Fischer",
                                                                       ModifiedDate = new DateTime(2012, 04, 10),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 4,
                                                                       CompanyName = "ABC",
                                                                       EmailAddress = "dalton@abc.example",
                                                                       FirstName = "Emil",
                                                                       LastName = "Dalton",
                                                                       ModifiedDate = new DateTime(2012, 05, 20),
                                                                       Phone = "555000000"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 5,
                                                                       CompanyName = "ABC",
                                                                       EmailAddress = "anna1@abc.example",
                                                                       FirstName = "Anna",
                                                                       LastName = "Berger 1",
                                                                       ModifiedDate = new DateTime(2011, 01, 01),
                                                                       Phone = "123"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 6,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "dalton1@def.example",
                                                                       FirstName = "Carlo",
                                                                       LastName = "Dalton 1",
                                                                       ModifiedDate = new DateTime(2012, 04, 08),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 7,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "fischer1@def.example",
                                                                       FirstName = "Emil",
                                                                       LastName = "Fischer 1",
                                                                       ModifiedDate = new DateTime(2012, 04, 10),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 8,
                                                                       CompanyName = "ABC",
                                                                       EmailAddress = "anna2@abc.example",
                                                                       FirstName = "Anna",
                                                                       LastName = "Berger 2",
                                                                       ModifiedDate = new DateTime(2011, 01, 01),
                                                                       Phone = "123"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 9,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "dalton2@def.example",
                                                                       FirstName = "Carlo",
                                                                       LastName = "Dalton 2",
                                                                       ModifiedDate = new DateTime(2012, 04, 08),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 10,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "fischer2@def.example",
                                                                       FirstName = "Emil",
                                                                       LastName = "Fischer 2",
                                                                       ModifiedDate = new DateTime(2012, 04, 10),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 11,
                                                                       CompanyName = "ABC",
                                                                       EmailAddress = "anna3@abc.example",
                                                                       FirstName = "Anna",
                                                                       LastName = "Berger 3",
                                                                       ModifiedDate = new DateTime(2011, 01, 01),
                                                                       Phone = "123"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 12,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "dalton3@def.example",
                                                                       FirstName = "Carlo",
                                                                       LastName = "Dalton 3",
                                                                       ModifiedDate = new DateTime(2012, 04, 08),
                                                                       Phone = "1233"
                                                                   },
                                                               new Customer
                                                                   {
                                                                       CustomerID = 13,
                                                                       CompanyName = "DEF",
                                                                       EmailAddress = "fischer3@def.example",
                                                                       FirstName = "Emil",
                                                                       LastName = "Fischer 3",
                                                                       ModifiedDate = new DateTime(2012, 04, 10),
                                                                       Phone = "1233"
                                                                   },
                                                           };

        /// <summary>
        /// Returns the matching customers as a new list. An empty or null name or company means no
        /// filter on that field, and an unknown or null sortColumn leaves the seeded order. Filters
        /// run before sorting, and both stages only describe the query until ToList executes it.
        /// </summary>
        public List<Customer> List(string name, string company,string sortColumn, string sortOrder)
        {
            // Select(c => c) gives an IEnumerable view of the list, so the Where and OrderBy
            // results below can be assigned back to the same variable whatever their concrete
            // types.
            IEnumerable<Customer> list = customerData.Select(c => c);

            // IsNullOrEmpty makes an empty search box and a missing rule both mean no filtering,
            // which matches the empty string the controller passes when there is no search.
            if (!string.IsNullOrEmpty(name))
            {
                // Both sides are lowered before Contains, which makes the match case-insensitive:
                // a name filter of "ER" matches any customer whose first or last name contains
                // "er". The filter is tested against each name part separately, and a match on
                // either part is enough.
                list = list.Where(c => c.FirstName.ToLower().Contains(name.ToLower()) || c.LastName.ToLower().Contains(name.ToLower()));
            }
            // When both filters are set, the second Where is applied on top of the first, so a
            // customer must pass both.
            if (!string.IsNullOrEmpty(company))
            {
                // Same lowered substring rule as the name filter: a company filter of "b" keeps
                // every customer whose company name contains "b" or "B".
                list = list.Where(c => c.CompanyName.ToLower().Contains(company.ToLower()));
            }

            // The cases compare sortColumn exactly and case-sensitively, so "customerid" or
            // "CustomerID" matches none of them and the list keeps its filtered, unsorted order.
            // Because there is no default branch, an unmatched value raises no error.
            switch (sortColumn)
            {
                case "CustomerId":
                    // Only the exact string "desc" sorts descending. Any other sortOrder,
                    // including null or "DESC", sorts ascending.
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.CustomerID) 
                    : list.OrderBy(c => c.CustomerID);
                    break;
                // The Name column is ordered by FirstName alone. LINQ's OrderBy and
                // OrderByDescending are stable, so customers with the same first name keep their
                // filtered order among themselves, which here is rising ID.
                case "Name":
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.FirstName) 
                    : list.OrderBy(c => c.FirstName);
                    break;
                // Company names repeat across the set, so this sort groups customers by company,
                // and ties keep their filtered order.
                case "Company":
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.CompanyName) 
                    : list.OrderBy(c => c.CompanyName);
                    break;
                // This label and the next two use display-style strings with spaces rather than
                // property names, so the caller's sortColumn must carry exactly these strings to
                // reach them.
                case "Email Address":
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.EmailAddress) 
                    : list.OrderBy(c => c.EmailAddress);
                    break;
                // Sorts by the DateTime value itself, so the order is chronological rather than
                // the order of the short-date strings the controller later formats.
                case "Last Modified":
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.ModifiedDate) 
                    : list.OrderBy(c => c.ModifiedDate);
                    break;
                // Phone is a string, so this is a string sort, not a numeric one: "1233" comes
                // after "123" because it starts with it.
                case "Telephone":
                    list = sortOrder == "desc" 
                    ? list.OrderByDescending(c => c.Phone) 
                    : list.OrderBy(c => c.Phone);
                    break;
            }

            // ToList runs the filters and sort once and returns a new list, so the controller's
            // Count, Skip and Take work on one fixed result. The Customer objects in it are the
            // same ones held by customerData.
            return list.ToList();
        }

        /// <summary>
        /// Returns the customer with the given id, or null when id is null, zero, negative, or
        /// matches no customer.
        /// </summary>
        internal Customer Get(int? id)
        {
            // With a null id the lifted comparison null > 0 is false, so a request without an id
            // skips the lookup and returns null.
            if (id > 0)
            {
                // Inside the branch id is known to have a value, so id.Value cannot throw. An id
                // of 14 passes the check, but FirstOrDefault finds no match and returns null.
                return customerData.FirstOrDefault(c => c.CustomerID == id.Value);
            }
            return null;
        }
    }

}
