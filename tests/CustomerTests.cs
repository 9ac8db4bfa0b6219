/*
 * Tests the customer list action over HTTP against the running program, and CustomerRepository's
 * filtering and sorting directly. The HTTP tests share the single ProgramFixture of the "program"
 * collection. List adds rows and page to the caller's query and reads the returned JSON into
 * ListResult. Filters builds the JSON search that jqGrid sends in "filters".
 */
using System;
using System.Linq;
using System.Web.Script.Serialization;
using MvcJqGridTest.Models;
using Xunit;

namespace MvcJqGridTest.Tests
{
    /// <summary>
    /// The "program" collection gives this class the same ProgramFixture as CustomerFormTests, so
    /// the program starts once, and tests in that collection do not run in parallel.
    /// </summary>
    [Collection("program")]
    public class CustomerPageTests
    {
        private readonly ProgramFixture program;

        public CustomerPageTests(ProgramFixture program)
        {
            this.program = program;
        }

        /// <summary>
        /// Holds the parts of the list JSON that the tests read. records counts every match, not
        /// only the rows of this page: page 2 with 10 rows per page shows 3 rows but 13 records.
        /// </summary>
        public class ListResult
        {
            public int records { get; set; }
            public Row[] rows { get; set; }
        }

        public class Row
        {
            public int id { get; set; }
            public string[] cell { get; set; }
        }

        /// <summary>
        /// rows and page come first, so query only has to add _search, sidx, sord and filters.
        /// </summary>
        private ListResult List(string query, int rows = 20, int page = 1)
        {
            return new JavaScriptSerializer().Deserialize<ListResult>(program.Get("/Customer/List?nd=1&rows=" + rows + "&page=" + page + "&" + query));
        }

        /// <summary>
        /// Takes its arguments as field and data pairs, each becoming a "cn" rule. Filters("Name",
        /// "dal") gives one rule with field Name and data dal. The JSON is escaped so that braces,
        /// quotes and commas survive the query string.
        /// </summary>
        private static string Filters(params string[] fieldsAndData)
        {
            var rules = Enumerable.Range(0, fieldsAndData.Length / 2)
                .Select(i => "{\"field\":\"" + fieldsAndData[2 * i] + "\",\"op\":\"cn\",\"data\":\"" + fieldsAndData[2 * i + 1] + "\"}");
            return Uri.EscapeDataString("{\"groupOp\":\"AND\",\"rules\":[" + string.Join(",", rules) + "]}");
        }

        [Fact]
        public void ListSearchesAndSortsAsTheGridAsks()
        {
            // A search on Name containing "dal", sorted by Name descending, matches 5 of the 13
            // customers.
            var result = List("_search=true&sidx=Name&sord=desc&filters=" + Filters("Name", "dal"));

            Assert.Equal(5, result.records);
            Assert.Equal(new[] { 4, 2, 6, 9, 12 }, result.rows.Select(r => r.id));
            Assert.Equal(new[] { "4", "Emil Dalton", "ABC", "dalton@abc.example", new DateTime(2012, 5, 20).ToShortDateString(), "555000000" },
                         result.rows[0].cell);

            // With _search=false the same filters are ignored, and all 13 customers are counted.
            var unsearched = List("_search=false&sidx=Name&sord=desc&filters=" + Filters("Name", "dal"));
            Assert.Equal(13, unsearched.records);

            // Ten rows per page sorted by id ascending leave ids 11 to 13 for page 2.
            var secondPage = List("_search=false&sidx=CustomerId&sord=asc", 10, 2);
            Assert.Equal(13, secondPage.records);
            Assert.Equal(new[] { 11, 12, 13 }, secondPage.rows.Select(r => r.id));
        }

        [Fact]
        public void ListTakesTheFirstRuleOfEachField()
        {
            // Only the first rule of each field counts, so this searches for Name containing "dal"
            // and Company containing "abc", which only id 4 meets; an empty sidx still answers.
            var result = List("_search=true&sidx=&sord=asc&filters=" + Filters("Name", "dal", "Name", "anna", "Company", "abc", "Company", "def"));

            Assert.Equal(new[] { 4 }, result.rows.Select(r => r.id));
        }

        [Fact]
        public void PageHoldsTheGridOnTheListAction()
        {
            string page = program.Get("/Customer");

            // The column indexes checked here, including those with spaces, are the sort keys that
            // CustomerRepositoryTests uses.
            Assert.Contains("url: \"/Customer/List\"", page);
            foreach (var index in new[] { "CustomerId", "Name", "Company", "Email Address", "Last Modified", "Telephone" })
            {
                Assert.Contains("index: \"" + index + "\"", page);
            }
            Assert.Contains("filterToolbar", page);
        }
    }

    public class CustomerRepositoryTests
    {
        /// <summary>
        /// Joins the ids in result order, so that one string comparison checks both the membership
        /// and the order.
        /// </summary>
        private static string Ids(string name, string company, string sortColumn, string sortOrder)
        {
            return string.Join(",", new CustomerRepository().List(name, company, sortColumn, sortOrder).Select(c => c.CustomerID));
        }

        /// <summary>
        /// name matches either first or last name and ignores case; null or empty arguments filter
        /// nothing, as the last row shows.
        /// </summary>
        [Theory]
        [InlineData("dal", null, "2,4,6,9,12")]
        [InlineData("ANNA", null, "1,5,8,11")]
        [InlineData(null, "abc", "1,4,5,8,11")]
        [InlineData("emil", "Ab", "4")]
        [InlineData("", "", "1,2,3,4,5,6,7,8,9,10,11,12,13")]
        public void ListFiltersOnFirstOrLastNameAndCompanyIgnoringCase(string name, string company, string expected)
        {
            Assert.Equal(expected, Ids(name, company, null, null));
        }

        /// <summary>
        /// "name" in lower case leaves plain ascending id order even with desc, so sort keys must
        /// match case exactly.
        /// </summary>
        [Theory]
        [InlineData("CustomerId", "desc", "13,12,11,10,9,8,7,6,5,4,3,2,1")]
        [InlineData("Name", "asc", "1,5,8,11,2,6,9,12,3,4,7,10,13")]
        [InlineData("Company", "desc", "2,3,6,7,9,10,12,13,1,4,5,8,11")]
        [InlineData("Email Address", "asc", "1,5,8,11,4,2,6,9,12,3,7,10,13")]
        [InlineData("Last Modified", "desc", "4,3,7,10,13,2,6,9,12,1,5,8,11")]
        [InlineData("Telephone", "asc", "1,5,8,11,2,3,6,7,9,10,12,13,4")]
        [InlineData("name", "desc", "1,2,3,4,5,6,7,8,9,10,11,12,13")]
        public void ListSortsOnTheGridsColumnIndexes(string sortColumn, string sortOrder, string expected)
        {
            Assert.Equal(expected, Ids(null, null, sortColumn, sortOrder));
        }
    }
}
