// NUnit 2's [ExpectedException(typeof(X))], which the first commit's unit tests use and NUnit 3
// dropped: the test passes when it throws an X.
using System;
using NUnit.Framework.Interfaces;
using NUnit.Framework.Internal;
using NUnit.Framework.Internal.Commands;

namespace NUnit.Framework
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ExpectedExceptionAttribute : NUnitAttribute, IWrapTestMethod
    {
        private readonly Type m_type;

        public ExpectedExceptionAttribute(Type exceptionType)
        {
            m_type = exceptionType;
        }

        public TestCommand Wrap(TestCommand command)
        {
            return new Brimeto.Base.ExpectedExceptionCommand(command, m_type);
        }
    }
}

// Brimeto.Base is the first commit's test base that UTComStream imports; it holds the command here.
namespace Brimeto.Base
{
    public class ExpectedExceptionCommand : DelegatingTestCommand
    {
        private readonly Type m_type;

        public ExpectedExceptionCommand(TestCommand innerCommand, Type exceptionType) : base(innerCommand)
        {
            m_type = exceptionType;
        }

        public override TestResult Execute(TestExecutionContext context)
        {
            Type thrown = null;
            try
            {
                innerCommand.Execute(context);
            }
            catch (Exception e)
            {
                thrown = (e is NUnitException && e.InnerException != null ? e.InnerException : e).GetType();
            }
            if (thrown == m_type)
                context.CurrentResult.SetResult(ResultState.Success);
            else
                context.CurrentResult.SetResult(ResultState.Failure, string.Format("Expected {0} but {1}", m_type.Name,
                    thrown == null ? "no exception was thrown" : thrown.Name + " was thrown"));
            return context.CurrentResult;
        }
    }
}
