using UnityEngine;
using System;
using System.Collections.Generic;

#pragma warning disable 0219

/// <summary>
/// Margins applied to the web view. The constructor order is top, left, bottom, right, which
/// differs from the field order.
/// </summary>
[Serializable]
public class UniWebViewEdgeInsets {
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight) {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    /// <summary>
    /// Built from the sum, so different insets can share a hash. For example (1,2,3,4) and
    /// (4,3,2,1) both hash from 10. Equal insets always have equal sums, so this stays consistent
    /// with Equals.
    /// </summary>
    public override int GetHashCode() {
        return (top + left + bottom + right).GetHashCode();
    }

    public override bool Equals(object obj) {
        if (obj == null || GetType() != obj.GetType()) {
            return false;
        }

        UniWebViewEdgeInsets other = (UniWebViewEdgeInsets)obj;

        return (top == other.top && left == other.left && bottom == other.bottom && right == other.right);
    }

    /// <summary>
    /// Calls Equals on the left operand, so the left operand must not be null.
    /// </summary>
    public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        return inset1.Equals(inset2);
    }

    public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
        return !inset1.Equals(inset2);
    }
}
/// <summary>
/// Represent a message received from web content. Like "uniwebview-image://path?args1=value1&args2=value2?args3=value3".
/// After parsing, the "scheme", "path" and "args" can be retrieved directly.
/// </summary>
public struct UniWebViewMessage {
    
    /// <summary>
    /// Returns the raw message string. Will be like "uniwebview-image://path?args1=value1&args2=value2?args3=value3".
    /// </summary>
    /// <value>The raw message.</value>
    public string rawMessage { get; private set; }
    
    /// <summary>
    /// Returns the scheme defined in raw message string. Based on above "uniwebview-image://path?args1=value1&args2=value2?args3=value3", the scheme will be "uniwebview-image".
    /// </summary>
    /// <value>The scheme.</value>
    public string scheme { get; private set; }
    
    /// <summary>
    /// Returns the path defined in raw message string. Based on above "uniwebview-image://path?args1=value1&args2=value2?args3=value3", the path will be "path".
    /// </summary>
    /// <value>The path.</value>
    public string path { get; private set; }
    
    /// <summary>
    /// Returns the arguments defined in raw message string. Based on above "uniwebview-image://path?args1=value1&args2=value2?args3=value3", the args will be { "args1":"value1", "args2":"value2" }.
    /// All additional "?" will not be used for parsing, and value will be unescaped when parsing.
    /// </summary>
    /// <value>The arguments.</value>
    public Dictionary<string, string> args { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="UniWebViewMessage"/> struct.
    /// </summary>
    /// <param name="rawMessage">Raw message.</param>
    public UniWebViewMessage(string rawMessage) : this() {
        // rawMessage must not be null, because Split is called on it directly.
        this.rawMessage = rawMessage;
        string[] tempSchemeSplit = rawMessage.Split(new string[]{ "://" }, StringSplitOptions.None);
        if (tempSchemeSplit.Length >= 2) {
            scheme = tempSchemeSplit[0];
            string tempSchemeRemoved = string.Empty;
            for (int i = 1; i < tempSchemeSplit.Length; i++) {
                tempSchemeRemoved += tempSchemeSplit[i];
            }
            
            // Only the text between the first and second "?" is read as arguments. Later "?" parts
            // are ignored.
            string[] tempQuestionSplit = tempSchemeRemoved.Split("?"[0]);
            path = tempQuestionSplit[0];

            args = new Dictionary<string, string>();
            if (tempQuestionSplit.Length > 1) {
                string[] tempArgsPart = tempQuestionSplit[1].Split("&"[0]);
                foreach (string tempArg in tempArgsPart) {
                    // A pair without "=" is skipped. The value is the text between the first and
                    // second "=". A repeated key keeps its last value. Only values are unescaped,
                    // not keys.
                    string[] tempArgSplit = tempArg.Split("="[0]);
                    if (tempArgSplit.Length > 1) {
                        args[tempArgSplit[0]] = WWW.UnEscapeURL(tempArgSplit[1]);
                    }
                }
            }
        }
        else {
            // Here scheme, path and args stay null, so callers must check before using args.
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
