/*
 * Unit tests, with no database, for the points-payment rules, the generic validation chain, the
 * points-payment interactor and the play-session interactor. Two nested fakes stand in for the
 * points service and the play-session repository. The tests set the fakes' public fields between
 * calls to steer each branch and to count service calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using Bralavia.Business.FoodAndBeverage.Domain.Entities;
using Bralavia.Business.FoodAndBeverage.Domain.Interfaces.Entities;
using Bralavia.Business.FoodAndBeverage.Interfaces.Dtos;
using Bralavia.Business.FoodAndBeverage.Interfaces.Repositories;
using Bralavia.Business.FoodAndBeverage.Interfaces.Services;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors;
using Bralavia.Business.FoodAndBeverage.UseCases.Interactors.Rules;
using Bralavia.Business.FoodAndBeverage.UseCases.Validators;
using Dapper.Interfaces;
using Xunit;

namespace FoodAndBeverage.Tests
{
    public class UseCasesRulesTests
    {
        /// <summary>
        /// Each caller gets its own rules over a new validations object.
        /// </summary>
        private static PayWithPointsRules PayRules() => new PayWithPointsRules(new PayWithPointsValidations());

        [Fact]
        public void PayWithPointsRules_RejectNullInputAccountAndAmount()
        {
            var rules = PayRules();
            Assert.False(rules.IsValid(null));
            // IsValid(null) returns false, while Validate(null) throws NullReferenceException;
            // ToList enumerates the result so the throw happens inside the assertion.
            Assert.Throws<NullReferenceException>(() => rules.Validate(null).ToList());
            // Each failing check yields one result, so a bad account alone gives one message.
            Assert.Equal(new[] { "AccountId is not valid" }, rules.Validate(new PayWithPointsInDto { AccountId = 0, Amount = 5 }).Select(r => r.Message));
            Assert.Equal(new[] { "Amount is zero or less" }, rules.Validate(new PayWithPointsInDto { AccountId = 1, Amount = 0 }).Select(r => r.Message));
            // Any positive amount passes, fractions included.
            Assert.Empty(rules.Validate(new PayWithPointsInDto { AccountId = 1, Amount = 0.5m }));
        }

        [Fact]
        public void CancelPayWithPointsRules_AcceptAccountZeroButNotNegativeOrNoAmount()
        {
            var rules = new CancelPayWithPointsRules(new CancelPayWithPointsValidations());
            // Unlike payment, a cancellation accepts account 0. An account of -1 and a zero amount
            // each add a message, in that order.
            Assert.Empty(rules.Validate(new CancelPayWithPointsInDto { AccountId = 0, Amount = 1 }));
            Assert.Equal(new[] { "AccountId is not valid", "Amount is zero or less" },
                rules.Validate(new CancelPayWithPointsInDto { AccountId = -1, Amount = 0 }).Select(r => r.Message));
        }

        [Fact]
        public void Validate_ReportsEveryFailingRule_IsValid_StopsAtTheFirst()
        {
            var calls = new List<string>();
            var validation = new BaseValidation<int>();
            // Each rule logs its name when run; the fourth is added with false as its second
            // argument.
            validation.AddRule(v => { calls.Add("a"); return false; }, "a failed")
                      .AddRule(v => { calls.Add("b"); return true; })
                      .AddRule(v => { calls.Add("c"); return false; }, "c failed")
                      .AddRule(v => false, false, "never added");

            // Validate runs every rule and reports a and c; the rule added with false takes no
            // part, since "never added" is absent.
            Assert.Equal(new[] { "a failed", "c failed" }, validation.Validate(0).Select(r => r.Message));
            calls.Clear();
            Assert.False(validation.IsValid(0));
            // IsValid stopped at the first failing rule, so b and c never ran.
            Assert.Equal(new[] { "a" }, calls);
        }

        [Fact]
        public void PayWithPointsInteractor_StatusCodes()
        {
            var service = new PointsService();
            var interactor = new PayWithPointsInteractor(PayRules(), service);
            var valid = new PayWithPointsInDto { AccountId = 1, Amount = 10 };

            // A zero amount fails the rules: the result is BadRequest with code "2", and the
            // service is never called.
            var ruleFailed = interactor.Handle(new PayWithPointsInDto { AccountId = 1, Amount = 0 });
            Assert.Equal(HttpStatusCode.BadRequest, ruleFailed.HttpStatusCode);
            Assert.Equal("2", ruleFailed.Messages.Single().Code);
            Assert.Equal(0, service.Calls);

            // A service reply holding error 102 becomes BadRequest, with that key as the message
            // code.
            service.Errors = new Dictionary<int, string> { { 102, "not enough points" } };
            var serviceError = interactor.Handle(valid);
            Assert.Equal(HttpStatusCode.BadRequest, serviceError.HttpStatusCode);
            Assert.Equal("102", serviceError.Messages.Single().Code);
            Assert.False(serviceError.Success);

            // Null errors make the fake throw, and the interactor returns 500 with code "1".
            service.Errors = null;
            var exception = interactor.Handle(valid);
            Assert.Equal(HttpStatusCode.InternalServerError, exception.HttpStatusCode);
            Assert.Equal("1", exception.Messages.Single().Code);

            // An empty error map counts as success.
            service.Errors = new Dictionary<int, string>();
            var ok = interactor.Handle(valid);
            Assert.Equal(HttpStatusCode.OK, ok.HttpStatusCode);
            Assert.True(ok.Success);
            Assert.Equal("Payment created success", ok.Messages.Single().Text);
        }

        [Fact]
        public void GetPlaySessionInteractor_RefusesAParentSession()
        {
            var repository = new PlaySessionRepository();
            var interactor = new GetPlaySessionInteractor(repository, new GetPlaySessionRules(new GetPlaySessionValidations()));
            var request = new GetPlaySessionInDto { PlaySessionId = 5, Status = 3 };

            // A session of type SESSION_PARENT is refused with code "1" and no values.
            repository.Session = new PlaySession { PlaySessionId = 5, Type = (int)CashDeskSessionType.SESSION_PARENT };
            var parent = interactor.Handle(request);
            Assert.Null(parent.Values);
            Assert.Equal("1", parent.Messages.Single().Code);
            // The interactor also writes 0 into the request's Status, so the caller's object
            // changes.
            Assert.Equal(0, request.Status);

            // Any other type returns the stored session, here with track data "T".
            repository.Session = new PlaySession { PlaySessionId = 5, Type = 0, TrackData = "T" };
            Assert.Equal("T", interactor.Handle(request).Values.Single().TrackData);
        }

        /// <summary>
        /// In this fake points service, Calls counts payment calls. A null Errors makes the call
        /// throw, and any other map is returned as the reply's ErrorMessages.
        /// </summary>
        private class PointsService : ICommonFoodAndBeverageService
        {
            public int Calls;
            public Dictionary<int, string> Errors;

            public PayWithPointsServiceOutDto CreatePaymentWithPoints(PayWithPointsInDto data)
            {
                Calls++;
                if (Errors == null)
                {
                    throw new InvalidOperationException("down");
                }
                return new PayWithPointsServiceOutDto { ErrorMessages = Errors };
            }

            public CancelPayWithPointsServiceOutDto CancelPaymentWithPoints(CancelPayWithPointsInDto data) => throw new NotSupportedException();
        }

        private class PlaySessionRepository : IPlaySessionRepository
        {
            public PlaySession Session;

            /// <summary>
            /// Returns Session whatever filter is passed.
            /// </summary>
            public IPlaySession Get(IFilter entityFilter, IDbTransaction transaction = null) => Session;
        }
    }
}
