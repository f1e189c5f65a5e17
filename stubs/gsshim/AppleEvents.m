/*
 * AppleEvents.m - stands in, on Linux, for the parts of macOS that StyleGuard uses to
 * talk to Microsoft Word and that GNUstep leaves empty or lacks:
 *
 *   NSAppleScript          initWithSource:, executeAndReturnError: (GNUstep's class is empty).
 *                          The script is not compiled here: its text goes to the Word stand-in
 *                          (stubs/WordStandIn) over a local socket, which answers as Word would.
 *   NSAppleEventDescriptor descriptorType, stringValue, numberOfItems, descriptorAtIndex:,
 *                          description (GNUstep's class is empty), built from that answer.
 *   NSWorkspace            runningApplications and activeApplication list Word
 *                          (com.microsoft.Word) while something answers on the socket.
 *   NSView                 animator (GNUstep has no animation proxy): the view itself, so
 *                          changes made through it apply at once.
 *   UTCreateStringForOSType (CoreServices): the four-character code as a string.
 *
 * The socket is the setting STYLEGUARD_WORD_SOCKET, by default StyleGuard-Word.sock in the
 * temporary folder ($TMPDIR, else /tmp). Protocol: connect, write the script as UTF-8, shut down the write side,
 * read one JSON document until the stand-in closes:
 *   {"result": D}                          D absent or null: the script gave no result
 *   {"error": {"number": N, "message": M}} the script failed
 * where a descriptor D is one object named after its type:
 *   {"utxt": "text"}  {"long": 12}  {"bool": true}  {"list": [D, ...]}
 *   {"reco": [["label", D], ...]}  (a record with user labels, in their order)
 * When nothing answers, the script fails as AppleScript does when the application can't be
 * reached (-600, "Application isn't running.").
 *
 * Built into libgsshim.so with gsshim.c by Selnebex/Selnebex.csproj.
 */

#import <Foundation/Foundation.h>
#import <AppKit/AppKit.h>
#include <sys/socket.h>
#include <sys/un.h>
#include <unistd.h>
#include <string.h>

static NSString *const WordBundleIdentifier = @"com.microsoft.Word";

static NSString *WordSocketPath(void)
{
  const char *setting = getenv("STYLEGUARD_WORD_SOCKET");
  if (setting != NULL && *setting != '\0')
    {
      return [NSString stringWithUTF8String: setting];
    }
  /* Not NSTemporaryDirectory(): GNUstep's reads TEMP or TMP and, for a folder others may write
     to such as /tmp, goes to a private folder under it, where the stand-in would not look. */
  setting = getenv("TMPDIR");
  return [[NSString stringWithUTF8String: (setting != NULL && *setting != '\0') ? setting : "/tmp"]
    stringByAppendingPathComponent: @"StyleGuard-Word.sock"];
}

/* A socket connected to the Word stand-in, or -1 when nothing answers. */
static int WordConnect(void)
{
  struct sockaddr_un address;
  const char *path = [WordSocketPath() fileSystemRepresentation];
  int fd;

  memset(&address, 0, sizeof(address));
  address.sun_family = AF_UNIX;
  strncpy(address.sun_path, path, sizeof(address.sun_path) - 1);
  fd = socket(AF_UNIX, SOCK_STREAM, 0);
  if (fd >= 0 && connect(fd, (struct sockaddr *)&address, sizeof(address)) != 0)
    {
      close(fd);
      fd = -1;
    }
  return fd;
}

static BOOL WordAnswers(void)
{
  int fd = WordConnect();
  if (fd < 0)
    {
      return NO;
    }
  close(fd);
  return YES;
}

/* The stand-in's answer to the script, or nil when nothing answers. */
static NSDictionary *WordRun(NSString *script)
{
  NSData *request = [script dataUsingEncoding: NSUTF8StringEncoding];
  NSMutableData *response = [NSMutableData data];
  const char *bytes = [request bytes];
  NSUInteger sent = 0;
  char buffer[4096];
  ssize_t n;
  int fd = WordConnect();

  if (fd < 0)
    {
      return nil;
    }
  while (sent < [request length] && (n = write(fd, bytes + sent, [request length] - sent)) > 0)
    {
      sent += n;
    }
  shutdown(fd, SHUT_WR);
  while ((n = read(fd, buffer, sizeof(buffer))) > 0)
    {
      [response appendBytes: buffer length: n];
    }
  close(fd);
  return [NSJSONSerialization JSONObjectWithData: response options: 0 error: NULL];
}

static unsigned int FourCharCode(NSString *code)
{
  const char *c = [code UTF8String];
  return ((unsigned int)c[0] << 24) | ((unsigned int)c[1] << 16) | ((unsigned int)c[2] << 8) | (unsigned int)c[3];
}


/* A descriptor of a typed value, a list of descriptors, or a record of labelled descriptors. */
@interface GSAppleEventDescriptor : NSAppleEventDescriptor
{
  NSString *type;
  id value;          /* NSString, NSNumber, or NSArray of descriptors (a record: label, value, ...) */
}
+ (id) descriptorWithJSON: (NSDictionary *)json;
@end

@implementation GSAppleEventDescriptor

+ (id) descriptorWithJSON: (NSDictionary *)json
{
  GSAppleEventDescriptor *d;
  NSString *kind = [[json allKeys] lastObject];
  id item = [json objectForKey: kind];

  if (kind == nil)
    {
      return nil;
    }
  d = AUTORELEASE([self new]);
  d->type = RETAIN(kind);
  if ([kind isEqualToString: @"list"])
    {
      NSMutableArray *items = [NSMutableArray array];
      NSEnumerator *e = [item objectEnumerator];
      id element;
      while ((element = [e nextObject]) != nil)
        {
          [items addObject: [self descriptorWithJSON: element]];
        }
      d->value = RETAIN(items);
    }
  else if ([kind isEqualToString: @"reco"])
    {
      /* User labels go in one 'usrf' list of label, value, label, value ... */
      NSMutableArray *pairs = [NSMutableArray array];
      NSEnumerator *e = [item objectEnumerator];
      NSArray *pair;
      GSAppleEventDescriptor *usrf = AUTORELEASE([self new]);
      while ((pair = [e nextObject]) != nil)
        {
          [pairs addObject: [self descriptorWithJSON:
            [NSDictionary dictionaryWithObject: [pair objectAtIndex: 0] forKey: @"utxt"]]];
          [pairs addObject: [self descriptorWithJSON: [pair objectAtIndex: 1]]];
        }
      usrf->type = RETAIN(@"usrf");
      usrf->value = RETAIN(pairs);
      d->value = RETAIN([NSArray arrayWithObject: usrf]);
    }
  else
    {
      d->value = RETAIN(item);
    }
  return d;
}

- (void) dealloc
{
  RELEASE(type);
  RELEASE(value);
  [super dealloc];
}

- (unsigned int) descriptorType
{
  return FourCharCode(type);
}

- (NSString *) stringValue
{
  if ([type isEqualToString: @"utxt"])
    {
      return value;
    }
  if ([type isEqualToString: @"long"])
    {
      return [NSString stringWithFormat: @"%ld", (long)[value longValue]];
    }
  if ([type isEqualToString: @"bool"])
    {
      return [value boolValue] ? @"true" : @"false";
    }
  return nil;
}

- (NSInteger) numberOfItems
{
  return [value isKindOfClass: [NSArray class]] ? (NSInteger)[value count] : 0;
}

- (NSAppleEventDescriptor *) descriptorAtIndex: (NSInteger)index
{
  if (![value isKindOfClass: [NSArray class]] || index < 1 || index > (NSInteger)[value count])
    {
      return nil;
    }
  return [value objectAtIndex: index - 1];
}

/* The value as the descriptor dump prints it: 'utxt'("text"), 12, [ a, b ], { 'usrf':[ ... ] } */
- (NSString *) valueText
{
  if ([type isEqualToString: @"utxt"])
    {
      NSString *text = [value stringByReplacingOccurrencesOfString: @"\\" withString: @"\\\\"];
      text = [text stringByReplacingOccurrencesOfString: @"\"" withString: @"\\\""];
      return [NSString stringWithFormat: @"'utxt'(\"%@\")", text];
    }
  if ([type isEqualToString: @"long"])
    {
      return [self stringValue];
    }
  if ([type isEqualToString: @"bool"])
    {
      return [value boolValue] ? @"'true'" : @"'fals'";
    }
  if ([type isEqualToString: @"reco"])
    {
      return [NSString stringWithFormat: @"{ 'usrf':%@ }", [[value objectAtIndex: 0] valueText]];
    }
  {
    NSMutableArray *texts = [NSMutableArray array];
    NSEnumerator *e = [value objectEnumerator];
    GSAppleEventDescriptor *item;
    while ((item = [e nextObject]) != nil)
      {
        [texts addObject: [item valueText]];
      }
    return [NSString stringWithFormat: @"[ %@ ]", [texts componentsJoinedByString: @", "]];
  }
}

- (NSString *) description
{
  return [NSString stringWithFormat: @"<NSAppleEventDescriptor: %@>", [self valueText]];
}

@end


@interface GSAppleScript : NSAppleScript
{
  NSString *source;
}
@end

@implementation GSAppleScript

- (id) initWithSource: (NSString *)text
{
  if ((self = [super init]) != nil)
    {
      source = [text copy];
    }
  return self;
}

- (void) dealloc
{
  RELEASE(source);
  [super dealloc];
}

- (NSAppleEventDescriptor *) executeAndReturnError: (NSDictionary **)errorInfo
{
  NSDictionary *answer = WordRun(source);
  NSDictionary *error = [answer objectForKey: @"error"];
  id result = [answer objectForKey: @"result"];

  if (answer == nil)
    {
      error = [NSDictionary dictionaryWithObjectsAndKeys:
        [NSNumber numberWithInt: -600], @"number", @"Application isn't running.", @"message", nil];
    }
  if (error != nil)
    {
      if (errorInfo != NULL)
        {
          *errorInfo = [NSDictionary dictionaryWithObjectsAndKeys:
            [error objectForKey: @"number"], @"NSAppleScriptErrorNumber",
            [NSString stringWithFormat: @"Microsoft Word got an error: %@", [error objectForKey: @"message"]], @"NSAppleScriptErrorMessage",
            [error objectForKey: @"message"], @"NSAppleScriptErrorBriefMessage",
            @"Microsoft Word", @"NSAppleScriptErrorAppName", nil];
        }
      return nil;
    }
  return [result isKindOfClass: [NSDictionary class]] ? [GSAppleEventDescriptor descriptorWithJSON: result] : nil;
}

@end

@implementation NSAppleScript (StyleGuardWordStandIn)

+ (id) allocWithZone: (NSZone *)zone
{
  return NSAllocateObject(self == [NSAppleScript class] ? [GSAppleScript class] : self, 0, zone);
}

@end


/* Word as a running application, while the stand-in answers. */
@interface GSWordRunningApplication : NSRunningApplication
@end

@implementation GSWordRunningApplication

- (NSString *) bundleIdentifier
{
  return WordBundleIdentifier;
}

- (NSString *) localizedName
{
  return @"Microsoft Word";
}

@end

@implementation NSWorkspace (StyleGuardWordStandIn)

- (NSArray *) runningApplications
{
  return WordAnswers() ? [NSArray arrayWithObject: AUTORELEASE([GSWordRunningApplication new])] : [NSArray array];
}

/* Word while it answers (a person works in it beside the panel), else this application. */
- (NSDictionary *) activeApplication
{
  if (WordAnswers())
    {
      return [NSDictionary dictionaryWithObjectsAndKeys:
        @"Microsoft Word", @"NSApplicationName", WordBundleIdentifier, @"NSApplicationBundleIdentifier", nil];
    }
  NSString *name = [[NSProcessInfo processInfo] processName];
  NSString *identifier = [[NSBundle mainBundle] bundleIdentifier];
  return [NSDictionary dictionaryWithObjectsAndKeys:
    name, @"NSApplicationName", (identifier != nil ? identifier : name), @"NSApplicationBundleIdentifier", nil];
}

@end


@implementation NSView (StyleGuardAnimator)

- (id) animator
{
  return self;
}

@end


/* The four characters of the code, most significant first, as a new string. */
NSString *UTCreateStringForOSType(unsigned int code)
{
  char text[5] = { (char)(code >> 24), (char)(code >> 16), (char)(code >> 8), (char)code, 0 };
  return [[NSString alloc] initWithUTF8String: text];
}
