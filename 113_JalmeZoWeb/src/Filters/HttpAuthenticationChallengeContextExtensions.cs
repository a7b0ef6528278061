/*
 * Extension methods that attach a WWW-Authenticate challenge to a Web API authentication challenge
 * context by wrapping whatever result the context already holds. Both string overloads build the
 * header value and forward to the third overload, so each call adds one more wrapper around the
 * current result.
 */
using System;
using System.Net.Http.Headers;
using System.Web.Http.Filters;

namespace JalmeZo.Web.Filters
{
	public static class HttpAuthenticationChallengeContextExtensions
    {
        public static void ChallengeWith(this HttpAuthenticationChallengeContext context, string scheme)
        {
            ChallengeWith(context, new AuthenticationHeaderValue(scheme));
        }

        public static void ChallengeWith(this HttpAuthenticationChallengeContext context, string scheme, string parameter)
        {
            ChallengeWith(context, new AuthenticationHeaderValue(scheme, parameter));
        }

        public static void ChallengeWith(this HttpAuthenticationChallengeContext context, AuthenticationHeaderValue challenge)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            context.Result = new AddChallengeOnUnauthorizedResult(challenge, context.Result);
        }
    }
}
