/*
 * gsshim.c - stands in for the objc_msgSend family and object_getClass of Apple's
 * Objective-C runtime (/usr/lib/libobjc.dylib), which the GNU Objective-C runtime
 * (libobjc.so.4, GCC flavour) lacks: it only offers objc_msg_lookup() and
 * objc_msg_lookup_super().  Selnebex (Selnebex) loads this library in place of
 * libobjc on Linux; it is linked against GNUstep Base and GUI, so loading it also
 * brings Foundation and AppKit.
 *
 * Exports:
 *   objc_msgSend(id self, SEL _cmd, ...)               -> IMP of (self,_cmd)
 *   objc_msgSend_fpret                                  (alias, same ABI on x86_64/aarch64)
 *   objc_msgSend_stret(void *ret, id self, SEL, ...)   x86_64: hidden struct-return
 *                                                       pointer in rdi; aarch64: alias
 *   objc_msgSendSuper(struct objc_super *sup, SEL, ...) -> objc_msg_lookup_super,
 *                                                       receiver replaced by sup->receiver
 *   objc_msgSendSuper_stret(void *ret, struct objc_super *sup, SEL, ...)
 *   object_getClass(id)                                 the isa word, Nil for nil
 *   gsshim_version()                                    sanity check
 *
 * Built by Selnebex/Selnebex.csproj (target BuildGsShim):
 *   gcc -shared -fPIC -O2 -o libgsshim.so gsshim.c \
 *       -Wl,--no-as-needed -lgnustep-gui -lgnustep-base -lobjc
 * --no-as-needed keeps the DT_NEEDED entries, so dlopen() of this library also
 * loads Foundation and AppKit.
 *
 * The trampolines never touch the stack arguments: they only save/restore
 * the argument registers around the lookup call and then tail-jump, so
 * any signature (including stack-passed structs and varargs) is forwarded.
 */

const char *gsshim_version(void) { return "gsshim 0.2"; }

/* GCC's objc/runtime.h has object_getClass only as a static inline: the first word. */
void *object_getClass(void *obj) { return obj ? *(void **)obj : 0; }

#if defined(__x86_64__)

/*
 * SysV x86_64: integer args rdi rsi rdx rcx r8 r9, vector args xmm0-7,
 * al = number of vector regs for varargs, r10 = static chain (unused by C,
 * saved as well).  At entry rsp = 16n+8; sub 0xc8 (200) keeps the
 * call site 16-byte aligned (200 = 16*12 + 8).
 * Frame: xmm0..7 at 0..127, rdi 128, rsi 136, rdx 144, rcx 152, r8 160,
 *        r9 168, rax 176, r10 184, (192..199 padding).
 */
#define SAVE_REGS                         \
    "  subq   $0xc8, %rsp\n"              \
    "  .cfi_adjust_cfa_offset 0xc8\n"     \
    "  movdqa %xmm0, 0x00(%rsp)\n"        \
    "  movdqa %xmm1, 0x10(%rsp)\n"        \
    "  movdqa %xmm2, 0x20(%rsp)\n"        \
    "  movdqa %xmm3, 0x30(%rsp)\n"        \
    "  movdqa %xmm4, 0x40(%rsp)\n"        \
    "  movdqa %xmm5, 0x50(%rsp)\n"        \
    "  movdqa %xmm6, 0x60(%rsp)\n"        \
    "  movdqa %xmm7, 0x70(%rsp)\n"        \
    "  movq   %rdi, 0x80(%rsp)\n"         \
    "  movq   %rsi, 0x88(%rsp)\n"         \
    "  movq   %rdx, 0x90(%rsp)\n"         \
    "  movq   %rcx, 0x98(%rsp)\n"         \
    "  movq   %r8,  0xa0(%rsp)\n"         \
    "  movq   %r9,  0xa8(%rsp)\n"         \
    "  movq   %rax, 0xb0(%rsp)\n"         \
    "  movq   %r10, 0xb8(%rsp)\n"

#define RESTORE_REGS_AND_JUMP             \
    "  movq   %rax, %r11\n"               \
    "  movdqa 0x00(%rsp), %xmm0\n"        \
    "  movdqa 0x10(%rsp), %xmm1\n"        \
    "  movdqa 0x20(%rsp), %xmm2\n"        \
    "  movdqa 0x30(%rsp), %xmm3\n"        \
    "  movdqa 0x40(%rsp), %xmm4\n"        \
    "  movdqa 0x50(%rsp), %xmm5\n"        \
    "  movdqa 0x60(%rsp), %xmm6\n"        \
    "  movdqa 0x70(%rsp), %xmm7\n"        \
    "  movq   0x80(%rsp), %rdi\n"         \
    "  movq   0x88(%rsp), %rsi\n"         \
    "  movq   0x90(%rsp), %rdx\n"         \
    "  movq   0x98(%rsp), %rcx\n"         \
    "  movq   0xa0(%rsp), %r8\n"          \
    "  movq   0xa8(%rsp), %r9\n"          \
    "  movq   0xb0(%rsp), %rax\n"         \
    "  movq   0xb8(%rsp), %r10\n"         \
    "  addq   $0xc8, %rsp\n"              \
    "  .cfi_adjust_cfa_offset -0xc8\n"    \
    "  jmp    *%r11\n"

__asm__(
    "  .text\n"
    "  .p2align 4\n"
    "  .globl objc_msgSend\n"
    "  .type  objc_msgSend, @function\n"
    "  .globl objc_msgSend_fpret\n"
    "  .type  objc_msgSend_fpret, @function\n"
    "objc_msgSend:\n"
    "objc_msgSend_fpret:\n"
    "  .cfi_startproc\n"
    SAVE_REGS
    /* rdi = self, rsi = _cmd already in place */
    "  call   objc_msg_lookup@PLT\n"
    RESTORE_REGS_AND_JUMP
    "  .cfi_endproc\n"
    "  .size objc_msgSend, .-objc_msgSend\n"
    "  .size objc_msgSend_fpret, .-objc_msgSend_fpret\n"

    "  .p2align 4\n"
    "  .globl objc_msgSend_stret\n"
    "  .type  objc_msgSend_stret, @function\n"
    "objc_msgSend_stret:\n"
    "  .cfi_startproc\n"
    SAVE_REGS
    "  movq   %rsi, %rdi\n"      /* self  */
    "  movq   %rdx, %rsi\n"      /* _cmd  */
    "  call   objc_msg_lookup@PLT\n"
    RESTORE_REGS_AND_JUMP
    "  .cfi_endproc\n"
    "  .size objc_msgSend_stret, .-objc_msgSend_stret\n"

    "  .p2align 4\n"
    "  .globl objc_msgSendSuper\n"
    "  .type  objc_msgSendSuper, @function\n"
    "objc_msgSendSuper:\n"
    "  .cfi_startproc\n"
    SAVE_REGS
    /* rdi = struct objc_super*, rsi = _cmd */
    "  call   objc_msg_lookup_super@PLT\n"
    /* replace saved rdi (super ptr) by super->self */
    "  movq   0x80(%rsp), %rdi\n"
    "  movq   (%rdi), %rdi\n"
    "  movq   %rdi, 0x80(%rsp)\n"
    RESTORE_REGS_AND_JUMP
    "  .cfi_endproc\n"
    "  .size objc_msgSendSuper, .-objc_msgSendSuper\n"

    "  .p2align 4\n"
    "  .globl objc_msgSendSuper_stret\n"
    "  .type  objc_msgSendSuper_stret, @function\n"
    "objc_msgSendSuper_stret:\n"
    "  .cfi_startproc\n"
    SAVE_REGS
    /* rdi = hidden return pointer, rsi = struct objc_super*, rdx = _cmd */
    "  movq   %rsi, %rdi\n"
    "  movq   %rdx, %rsi\n"
    "  call   objc_msg_lookup_super@PLT\n"
    /* replace saved rsi (super ptr) by super->receiver */
    "  movq   0x88(%rsp), %rdi\n"
    "  movq   (%rdi), %rdi\n"
    "  movq   %rdi, 0x88(%rsp)\n"
    RESTORE_REGS_AND_JUMP
    "  .cfi_endproc\n"
    "  .size objc_msgSendSuper_stret, .-objc_msgSendSuper_stret\n"
);

#elif defined(__aarch64__)

/*
 * AAPCS64 (assembled, not yet run): integer args x0-x7,
 * indirect-result pointer x8, FP/SIMD args q0-q7.  No separate _stret
 * variant is needed on aarch64 (x8 carries the struct-return pointer).
 * Frame (224 bytes, 16-aligned): fp/lr 0, x0..x8 16..87, pad, q0..q7 96..223.
 */
#define A64_SAVE                                  \
    "  stp    x29, x30, [sp, #-224]!\n"           \
    "  mov    x29, sp\n"                          \
    "  stp    x0, x1, [sp, #16]\n"                \
    "  stp    x2, x3, [sp, #32]\n"                \
    "  stp    x4, x5, [sp, #48]\n"                \
    "  stp    x6, x7, [sp, #64]\n"                \
    "  str    x8,     [sp, #80]\n"                \
    "  stp    q0, q1, [sp, #96]\n"                \
    "  stp    q2, q3, [sp, #128]\n"               \
    "  stp    q4, q5, [sp, #160]\n"               \
    "  stp    q6, q7, [sp, #192]\n"

#define A64_RESTORE_AND_JUMP                      \
    "  mov    x17, x0\n"                          \
    "  ldp    q0, q1, [sp, #96]\n"                \
    "  ldp    q2, q3, [sp, #128]\n"               \
    "  ldp    q4, q5, [sp, #160]\n"               \
    "  ldp    q6, q7, [sp, #192]\n"               \
    "  ldp    x0, x1, [sp, #16]\n"                \
    "  ldp    x2, x3, [sp, #32]\n"                \
    "  ldp    x4, x5, [sp, #48]\n"                \
    "  ldp    x6, x7, [sp, #64]\n"                \
    "  ldr    x8,     [sp, #80]\n"                \
    "  ldp    x29, x30, [sp], #224\n"             \
    "  br     x17\n"

__asm__(
    "  .text\n"
    "  .p2align 4\n"
    "  .globl objc_msgSend\n"
    "  .type  objc_msgSend, %function\n"
    "  .globl objc_msgSend_fpret\n"
    "  .type  objc_msgSend_fpret, %function\n"
    "  .globl objc_msgSend_stret\n"
    "  .type  objc_msgSend_stret, %function\n"
    "objc_msgSend:\n"
    "objc_msgSend_fpret:\n"
    "objc_msgSend_stret:\n"
    A64_SAVE
    /* x0 = self, x1 = _cmd already in place */
    "  bl     objc_msg_lookup\n"
    A64_RESTORE_AND_JUMP
    "  .size objc_msgSend, .-objc_msgSend\n"

    "  .p2align 4\n"
    "  .globl objc_msgSendSuper\n"
    "  .type  objc_msgSendSuper, %function\n"
    "  .globl objc_msgSendSuper_stret\n"
    "  .type  objc_msgSendSuper_stret, %function\n"
    "objc_msgSendSuper:\n"
    "objc_msgSendSuper_stret:\n"
    A64_SAVE
    "  bl     objc_msg_lookup_super\n"
    /* receiver = ((struct objc_super *)saved x0)->self */
    "  ldr    x9, [sp, #16]\n"
    "  ldr    x9, [x9]\n"
    "  str    x9, [sp, #16]\n"
    A64_RESTORE_AND_JUMP
    "  .size objc_msgSendSuper, .-objc_msgSendSuper\n"
);

#else
#error "gsshim: only x86_64 and aarch64 are supported"
#endif
