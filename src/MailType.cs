/*
 * Internal enum: System is 0 and Guild is 1, by default numbering.
 */
using UnityEngine;

enum MailType
{
    System,
    Guild
}
