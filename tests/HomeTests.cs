/*
 * Tests the customer form and Create action over HTTP, and CustomerRepository.Get and
 * CustomerValidator directly.
 */
using System.Collections.Specialized;
using System.Net;
using MvcJqGridTest.Models;
using Xunit;

namespace MvcJqGridTest.Tests
{
    [Collection("program")]
    public class CustomerFormTests
    {
        private readonly ProgramFixture program;

        public CustomerFormTests(ProgramFixture program)
        {
            this.program = program;
        }

        [Fact]
        public void FormShowsTheCustomerOfTheId()
        {
            // Id 3 fills the form with that customer's names. The root URL gives the same form
            // with empty values.
            string form = program.Get("/Home/Index/3");

            Assert.Contains("action=\"/Home/Create\"", form);
            Assert.Contains("name=\"FirstName\" type=\"text\" value=\"Emil\"", form);
            Assert.Contains("name=\"LastName\" type=\"text\" value=\"Fischer\"", form);
            Assert.Contains("name=\"FirstName\" type=\"text\" value=\"\"", program.Get("/"));
        }

        [Fact]
        public void UrlOfNoControllerAnswersNotFound()
        {
            // WebClient throws WebException for an error status; its Response carries the status
            // code.
            var error = Assert.Throws<WebException>(() => program.Get("/NoSuch"));

            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
        }

        [Theory]
        [InlineData("Emil", "Fischer", "Submission successful.")]
        [InlineData("", "Fischer", "Model is invalid.")]
        [InlineData("Emil", "", "Model is invalid.")]
        public void CreateAnswersWhetherTheCustomerIsValid(string firstName, string lastName, string expected)
        {
            // Under MVC's default binding, a posted empty field reaches the validator as null.
            // That is why these rows fail here, though the validator accepts empty strings.
            var form = new NameValueCollection { { "FirstName", firstName }, { "LastName", lastName }, { "CompanyName", "DEF" } };

            Assert.Equal(expected, program.Post("/Home/Create", form));
        }
    }

    public class CustomerRulesTests
    {
        [Theory]
        [InlineData(null)]
        [InlineData(99)]
        public void GetGivesNoCustomerForAMissingOrUnknownId(int? id)
        {
            // Both a missing id and an unknown id give null instead of throwing.
            Assert.Null(new CustomerRepository().Get(id));
        }

        [Fact]
        public void GetGivesTheCustomerOfAKnownId()
        {
            Assert.Equal("Fischer", new CustomerRepository().Get(3).LastName);
        }

        [Fact]
        public void ValidatorRequiresFirstAndLastNameButNotNonEmpty()
        {
            var validator = new CustomerValidator();

            // Leaving out one name gives exactly one error, on that property; FirstName's message
            // is checked word for word.
            var noFirstName = validator.Validate(new Customer { LastName = "Fischer" });
            Assert.Equal("FirstName", Assert.Single(noFirstName.Errors).PropertyName);
            Assert.Equal("Please fill the first name.", noFirstName.Errors[0].ErrorMessage);
            Assert.Equal("LastName", Assert.Single(validator.Validate(new Customer { FirstName = "Emil" }).Errors).PropertyName);
            // Empty strings pass, so the rules only reject null names.
            Assert.True(validator.Validate(new Customer { FirstName = "", LastName = "" }).IsValid);
        }
    }
}
